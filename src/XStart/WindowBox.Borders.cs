using System;
using System.Drawing;
using System.Windows.Forms;
using XStart.Libraries.Variables;
using XStart.Libraries.Methods;
using Lordero.Components.IconListEx;
using Lordero.Components.PanelEx;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace XStart
{
	public partial class WindowBox : Form
	{
		// Background image of the top left, middle and right windows
		private void UpdateTopExt()
		{
			// The frame piece is drawn into an off-screen bitmap the size of the top panel, then
			// handed to the panel as its background. The panel must already have its final size,
			// so SetWindowBorderSize has to run first.
			Bitmap img, backImg = new Bitmap(topExtPl.Width, topExtPl.Height);
			Graphics g = null;
			
			// Changing to graphical image of the top left, middle and
			// right borders of the window
				g = Graphics.FromImage(backImg);
				g.SmoothingMode = SmoothingMode.HighQuality;
				
				// Variables
				int x = 0; // left window - window width
				
				// Windows theme?
				if (topImg == null)
				{
					// In the built-in path the corner pieces are as wide as one tile of the strip.
					x = defaultTopWinImg.ImageSize.Width;
					
					// DEBUT Calculs pour les etirements
					
					// Etirements du milieu de l'image haute
					// On etire l'image pour avoir la largeur pour le bord du haut de la fenetre a partir de l'image de base
					bool endLoop = true;
					
					// The middle span lies between the two corner pieces, each as wide as one
					// tile. With a 200 px panel and 10 px tiles, middleWinW is 180.
					int middleWinW = backImg.Width - x * 2, i = 0;
					
					// The loop always makes at least one pass, so at least one piece is drawn, at
					// i = 0.
					while (endLoop) {
						// This draws full tiles while another full tile still fits. With tile 10
						// and span 35, tiles go at i = 0, 1 and 2, and i = 3 draws the rest.
						if (defaultTopWinImg.ImageSize.Width * i + defaultTopWinImg.ImageSize.Width < middleWinW) {
							g.DrawImage(
								defaultTopWinImg.Images[1],
								new Rectangle(
									x + defaultTopWinImg.ImageSize.Width * i, // X dest <== width top left window
									0, // Y dest
									defaultTopWinImg.ImageSize.Width, // Width dest
									defaultTopWinImg.ImageSize.Height), // Height dest
								0, 0, // X src - Y src
								defaultTopWinImg.ImageSize.Width, // Width src
								defaultTopWinImg.ImageSize.Height, // Height src
								GraphicsUnit.Pixel);
						}
						else {
							endLoop = false;
							
							// This is the width left after i full tiles. For span 35 and tile 10
							// it is 35 - 30 = 5. When the span is an exact multiple (30), the last
							// pass draws a full 10 px tile.
							int lastW = middleWinW - (defaultTopWinImg.ImageSize.Width * i);
							
							// Source and destination widths are the same, so the last piece is
							// cropped from the tile's left edge rather than squeezed.
							g.DrawImage(
								defaultTopWinImg.Images[1],
								new Rectangle(
									x + defaultTopWinImg.ImageSize.Width * i, // X dest <== width top left window
									0, // Y dest
									lastW, // Width dest
									defaultTopWinImg.ImageSize.Height), // Height dest
								0, 0, // X src - Y src
								lastW, // Width src
								defaultTopWinImg.ImageSize.Height, // Height src
								GraphicsUnit.Pixel);
						}
						i++;
					}
					
					// FIN Calculs pour les etirements
					
					// Superposition de l'image de la droite et de la gauche du bord du haut de la fenetre
					
					if (var.Product.OSVersion.Major > 4)
					{
						// Left of the image to overlain
						g.DrawImage(
							defaultTopWinImg.Images[0],
							new Rectangle(
								0, 0, // X dest - Y dest
								defaultTopWinImg.ImageSize.Width, // Width
								defaultTopWinImg.ImageSize.Height), // Height
							0, 0, // X src - Y src
							defaultTopWinImg.ImageSize.Width, // Width src
							defaultTopWinImg.ImageSize.Height, // Height src
							GraphicsUnit.Pixel);

						// Right of image to overlain
						g.DrawImage(
							defaultTopWinImg.Images[2],
							new Rectangle(
								backImg.Width - defaultTopWinImg.ImageSize.Width, 0, // X dest - Y dest
								defaultTopWinImg.ImageSize.Width, // Width
								defaultTopWinImg.ImageSize.Height), // Height
							0, 0, // X src - Y src
							defaultTopWinImg.ImageSize.Width, // Width src
							defaultTopWinImg.ImageSize.Height, // Height src
							GraphicsUnit.Pixel);
					}
					else
					{
						// Left of the image to overlain
						g.DrawImage(
							defaultTopWinImg.Images[3],
							new Rectangle(
								0, 0, // X dest - Y dest
								defaultTopWinImg.ImageSize.Width, // Width
								defaultTopWinImg.ImageSize.Height), // Height
							0, 0, // X src - Y src
							defaultTopWinImg.ImageSize.Width, // Width src
							defaultTopWinImg.ImageSize.Height, // Height src
							GraphicsUnit.Pixel);

						// Right of image to overlain
						g.DrawImage(
							defaultTopWinImg.Images[4],
							new Rectangle(
								backImg.Width - defaultTopWinImg.ImageSize.Width, 0, // X dest - Y dest
								defaultTopWinImg.ImageSize.Width, // Width
								defaultTopWinImg.ImageSize.Height), // Height
							0, 0, // X src - Y src
							defaultTopWinImg.ImageSize.Width, // Width src
							defaultTopWinImg.ImageSize.Height, // Height src
							GraphicsUnit.Pixel);
					}
				}
				else // Custom Theme
				{
					// In the custom path the corner pieces and the middle tile are each as wide as
					// the whole theme image. Only a third of its height is used per piece.
					x = topImg.Width; // left window - window width
				
					// GetBorderImg returns a new bitmap for each call, so each one is disposed
					// right after it is drawn.
					img = GetBorderImg(topImg, 0); // State : default
					
					// Left of the image to overlain
					g.DrawImage(
						img,
						new Rectangle(
							0, 0, // X dest - Y dest
							topImg.Width, // Width
							topImg.Height / 3), // Height
						0, 0, // X src - Y src
						topImg.Width, // Width src
						topImg.Height / 3, // Height src
						GraphicsUnit.Pixel);
					
					img.Dispose();
					
					img = GetBorderImg(topImg, 2); // State : default
					
					// Right of image to overlain
					g.DrawImage(
						img,
						new Rectangle(
							backImg.Width - topImg.Width, 0, // X dest - Y dest
							topImg.Width, // Width
							topImg.Height / 3), // Height
						0, 0, // X src - Y src
						topImg.Width, // Width src
						topImg.Height / 3, // Height src
						GraphicsUnit.Pixel);
					
					img.Dispose();
					
					
					// DEBUT Calculs pour les etirements
					
					// Etirements du milieu de l'image haute
					// On etire l'image pour avoir la largeur pour le bord du haut de la fenetre a partir de l'image de base
					bool endLoop = true;
					
					// The middle starts after the left corner and stops before the right one, so
					// corners and tiles do not overlap here. That is why the corners can be drawn
					// first.
					int middleWinW = backImg.Width - x * 2, i = 0;
					
					while (endLoop) {
						if (topImg.Width * i + topImg.Width < middleWinW) {
							img = GetBorderImg(topImg, 1); // State : default
							
							// Middle of the image to overlain
							g.DrawImage(
								img,
								new Rectangle(
									x + topImg.Width * i, 0, // X dest - Y dest
									topImg.Width, // Width
									topImg.Height / 3), // Height
								0, 0, // X src - Y src
								topImg.Width, // Width src
								topImg.Height / 3, // Height src
								GraphicsUnit.Pixel);
							
							img.Dispose();
						}
						else {
							endLoop = false;
							
							int lastW = middleWinW - (topImg.Width * i);
							
							img = GetBorderImg(topImg, 1); // State : default
							
							// Middle of the image to overlain
							g.DrawImage(
								img,
								new Rectangle(
									x + topImg.Width * i, 0, // X dest - Y dest
									lastW, // Width
									topImg.Height / 3), // Height
								0, 0, // X src - Y src
								lastW, // Width src
								topImg.Height / 3, // Height src
								GraphicsUnit.Pixel);
							
							img.Dispose();
						}
						i++;
					}
					
					// FIN Calculs pour les etirements
				}
				
				// The Graphics object must be released before the bitmap is copied, so all drawing
				// is flushed into backImg.
				g.Dispose();

				// The panel gets its own copy, so backImg can be disposed on the next line without
				// touching what the panel shows.
				topExtPl.BackgroundImage = new Bitmap(backImg);
                backImg.Dispose();
		}
		
		private void UpdateBottomExt()
		{
			Bitmap img, backImg = new Bitmap(bottomExtPl.Width, bottomExtPl.Height);
			Graphics g = null;
			
			// Changing to graphical image of the top left, middle and
			// right borders of the window
				g = Graphics.FromImage(backImg);
				g.SmoothingMode = SmoothingMode.HighQuality;
				
				// Variables
				int x = 0; // left window - window width
				
				// Windows theme?
				if (bottomImg == null)
				{
					// The bottom edge uses the shared border strip, with images 1 for the middle
					// and 0 and 2 for the corners. Its tile width also sets the corner width.
					x = defaultBorderWinImg.ImageSize.Width;
					
					// DEBUT Calculs pour les etirements
					
					// Etirements du milieu de l'image haute
					// On etire l'image pour avoir la largeur pour le bord du haut de la fenetre a partir de l'image de base
					bool endLoop = true;
					
					int middleWinW = backImg.Width - x * 2, i = 0;
					
					while (endLoop) {
						// The tiling works the same as on the top edge: full tiles while another
						// fits, then one cropped piece that fills the span exactly.
						if (defaultBorderWinImg.ImageSize.Width * i + defaultBorderWinImg.ImageSize.Width < middleWinW) {
							g.DrawImage(
								defaultBorderWinImg.Images[1],
								new Rectangle(
									x + defaultBorderWinImg.ImageSize.Width * i, // X dest <== width top left window
									0, // Y dest
									defaultBorderWinImg.ImageSize.Width, // Width dest
									defaultBorderWinImg.ImageSize.Height), // Height dest
								0, 0, // X src - Y src
								defaultBorderWinImg.ImageSize.Width, // Width src
								defaultBorderWinImg.ImageSize.Height, // Height src
								GraphicsUnit.Pixel);
						}
						else {
							endLoop = false;
							
							int lastW = middleWinW - (defaultBorderWinImg.ImageSize.Width * i);
							
							g.DrawImage(
								defaultBorderWinImg.Images[1],
								new Rectangle(
									x + defaultBorderWinImg.ImageSize.Width * i, // X dest <== width top left window
									0, // Y dest
									lastW, // Width dest
									defaultBorderWinImg.ImageSize.Height), // Height dest
								0, 0, // X src - Y src
								lastW, // Width src
								defaultBorderWinImg.ImageSize.Height, // Height src
								GraphicsUnit.Pixel);
						}
						i++;
					}
					
					// FIN Calculs pour les etirements
					
					// Superposition de l'image de la droite et de la gauche du bord du haut de la fenetre

					// Left of the image to overlain
					g.DrawImage(
						defaultBorderWinImg.Images[0],
						new Rectangle(
							0, 0, // X dest - Y dest
							defaultBorderWinImg.ImageSize.Width, // Width
							defaultBorderWinImg.ImageSize.Height), // Height
						0, 0, // X src - Y src
						defaultBorderWinImg.ImageSize.Width, // Width src
						defaultBorderWinImg.ImageSize.Height, // Height src
						GraphicsUnit.Pixel);

					// Right of image to overlain
					g.DrawImage(
						defaultBorderWinImg.Images[2],
						new Rectangle(
							backImg.Width - defaultBorderWinImg.ImageSize.Width, 0, // X dest - Y dest
							defaultBorderWinImg.ImageSize.Width, // Width
							defaultBorderWinImg.ImageSize.Height), // Height
						0, 0, // X src - Y src
						defaultBorderWinImg.ImageSize.Width, // Width src
						defaultBorderWinImg.ImageSize.Height, // Height src
						GraphicsUnit.Pixel);
				}
				else // Custom Theme
				{
					// Here the corners are drawn after the middle. They start at 0 and at width
					// minus corner, so they sit only on the ends the middle loop skipped.
					x = bottomImg.Width; // left window - window width
					
					// DEBUT Calculs pour les etirements
					
					// Etirements du milieu de l'image haute
					// On etire l'image pour avoir la largeur pour le bord du haut de la fenetre a partir de l'image de base
					bool endLoop = true;
					
					int middleWinW = backImg.Width - x * 2, i = 0;
					
					while (endLoop) {
						if (bottomImg.Width * i + bottomImg.Width < middleWinW) {
							img = GetBorderImg(bottomImg, 1); // State : default
							
							// Middle of the image to overlain
							g.DrawImage(
								img,
								new Rectangle(
									x + bottomImg.Width * i, 0, // X dest - Y dest
									bottomImg.Width, // Width
									bottomImg.Height / 3), // Height
								0, 0, // X src - Y src
								bottomImg.Width, // Width src
								bottomImg.Height / 3, // Height src
								GraphicsUnit.Pixel);
							
							img.Dispose();
						}
						else {
							endLoop = false;
							
							int lastW = middleWinW - (bottomImg.Width * i);
							
							img = GetBorderImg(bottomImg, 1); // State : default
							
							// Middle of the image to overlain
							g.DrawImage(
								img,
								new Rectangle(
									x + bottomImg.Width * i, 0, // X dest - Y dest
									lastW, // Width
									bottomImg.Height / 3), // Height
								0, 0, // X src - Y src
								lastW, // Width src
								bottomImg.Height / 3, // Height src
								GraphicsUnit.Pixel);
							
							img.Dispose();
						}
						i++;
					}
					
					// FIN Calculs pour les etirements
					
					
					// Superposition de l'image de la droite et de la gauche du bord du haut de la fenetre
					
					img = GetBorderImg(bottomImg, 0); // State : default
					
					// Left of the image to overlain
					g.DrawImage(
						img,
						new Rectangle(
							0, 0, // X dest - Y dest
							bottomImg.Width, // Width
							bottomImg.Height / 3), // Height
						0, 0, // X src - Y src
						bottomImg.Width, // Width src
						bottomImg.Height / 3, // Height src
						GraphicsUnit.Pixel);
					
					img.Dispose();
						
					img = GetBorderImg(bottomImg, 2); // State : default
					
					// Right of image to overlain
					g.DrawImage(
						img,
						new Rectangle(
							backImg.Width - bottomImg.Width, 0, // X dest - Y dest
							bottomImg.Width, // Width
							bottomImg.Height / 3), // Height
						0, 0, // X src - Y src
						bottomImg.Width, // Width src
						bottomImg.Height / 3, // Height src
						GraphicsUnit.Pixel);
					
					img.Dispose();
				}
				
				g.Dispose();

				bottomExtPl.BackgroundImage = new Bitmap(backImg);
                backImg.Dispose();
		}
		
		private void UpdateLeftExt()
		{
			// The left edge tiles downward. Each panel must have been sized already, because the
			// bitmap takes its size from the panel.
			Bitmap img, backImg = new Bitmap(leftExtPl.Width, leftExtPl.Height);
			Graphics g = null;
			
			// Changing to graphical image of the left beside middle and the bottom of the window
				g = Graphics.FromImage(backImg);
				g.SmoothingMode = SmoothingMode.HighQuality;
				
				// Variables
				int y = 0; // image height
				
				// Windows theme?
				if (leftImg == null)
				{
					// With the built-in strip, image 3 is repeated from the top with no separate
					// corner pieces.
					y = defaultBorderWinImg.ImageSize.Height;
					
					// DEBUT Calculs pour les etirements
					
					// Etirements du centre de l'image gauche
					// On etire l'image pour avoir la hauteur pour le bord gauche de la fenetre a partir de l'image de base
					
					int YAfter, YBefore = 0;
					
					bool endLoop = true;
					
					while (endLoop) {
						// Tiles are drawn while their top edge is still inside the bitmap. A last
						// full tile that runs past the bottom is clipped by the bitmap bounds.
						if (y*YBefore < backImg.Height) {
							g.DrawImage(
								defaultBorderWinImg.Images[3],
								new Rectangle(
									0, y * YBefore, // X dest - Y dest
									defaultBorderWinImg.ImageSize.Width, y), // Width dest - Height dest
								0, 0, // X src - Y src
								defaultBorderWinImg.ImageSize.Width, y, // Width src - Height src
								GraphicsUnit.Pixel);
							
							YBefore++;
						} else {
							endLoop = false;
							YAfter = backImg.Height - (y*YBefore);
							
							g.DrawImage(
								defaultBorderWinImg.Images[3],
								new Rectangle(
									0, y * YBefore, // X dest - Y dest
									defaultBorderWinImg.ImageSize.Width, YAfter), // Width dest - Height dest
								0, 0, // X src - Y src
								defaultBorderWinImg.ImageSize.Width, YAfter, // Width src - Height src
								GraphicsUnit.Pixel);
						}
					}
									
					// FIN Calculs pour les etirements
				}
				else // Custom Theme
				{
					// A custom side image holds three pieces of equal height stacked vertically.
					// With a 90 px image, each piece is 30 px.
					y = leftImg.Height / 3;
					
					// DEBUT Calculs pour les etirements
					
					// Etirements du milieu de l'image gauche
					bool endLoop = true;
					
					// The middle height excludes the top and bottom corner pieces. With a 300 px
					// panel and 30 px pieces, it is 240.
					int middleWinW = backImg.Height - y * 2, i = 0;
					
					while (endLoop) {
						// Tiles start below the top corner, at y + y * i. The loop test matches
						// the horizontal edges with height in place of width.
						if (y * i + y < middleWinW) {
							img = GetBorderImg(leftImg, 1); // State : default
							
							// Middle of the image to overlain
							g.DrawImage(
								img,
								new Rectangle(
									0, y + y * i, // X dest - Y dest
									leftImg.Width, y), // Width - height
								0, 0, // X src - Y src
								leftImg.Width, y, // Width - height src
								GraphicsUnit.Pixel);
							
							img.Dispose();
						}
						else {
							endLoop = false;
							
							// The name says width, but the value is the remaining height. For a
							// 240 span with 30 px pieces, the last pass has 240 - 210 = 30.
							int lastW = middleWinW - (y * i);
							
							img = GetBorderImg(leftImg, 1); // State : default
							
							// Middle of the image to overlain
							g.DrawImage(
								img,
								new Rectangle(
									0, y + y * i, // X dest - Y dest
									leftImg.Width, lastW), // Width - height
								0, 0, // X src - Y src
								leftImg.Width, lastW, // Width - height src
								GraphicsUnit.Pixel);
							
							img.Dispose();
						}
						i++;
					}
					
					// FIN Calculs pour les etirements
					
					
					// Superposition de l'image de la droite et de la gauche du bord du haut de la fenetre
					
					img = GetBorderImg(leftImg, 0); // State : default
					
					// Left of the image to overlain
					g.DrawImage(
						img,
						new Rectangle(
							0, 0, // X dest - Y dest
							leftImg.Width, y), // Width - height
						0, 0, // X src - Y src
						leftImg.Width, y, // Width - height src
						GraphicsUnit.Pixel);
					
					img.Dispose();
						
					// The bottom corner is anchored at height minus one piece, so it ends flush
					// with the panel's lower edge.
					img = GetBorderImg(leftImg, 2); // State : default
					
					// Right of image to overlain
					g.DrawImage(
						img,
						new Rectangle(
							0, backImg.Height - y, // X dest - Y dest
							leftImg.Width, y), // Width - height
						0, 0, // X src - Y src
						leftImg.Width, y, // Width - height src
						GraphicsUnit.Pixel);
					
					img.Dispose();
				}
				
				g.Dispose();

				leftExtPl.BackgroundImage = new Bitmap(backImg);
				backImg.Dispose();
		}

		
		private void UpdateRightExt()
		{
			Bitmap img, backImg = new Bitmap(rightExtPl.Width, rightExtPl.Height);
			Graphics g = null;
			
			// Changing to graphical image of the right beside middle and the bottom of the window
				g = Graphics.FromImage(backImg);
				g.SmoothingMode = SmoothingMode.HighQuality;
				
				// Variables
				int y = 0; // image height
				
				// Windows theme?
				if (rightImg == null)
				{
					// The right edge mirrors the left one but uses image 4 of the built-in strip.
					y = defaultBorderWinImg.ImageSize.Height;
					
					// DEBUT Calculs pour les etirements
					
					// Etirements du centre de l'image gauche
					// On etire l'image pour avoir la hauteur pour le bord gauche de la fenetre a partir de l'image de base
					
					int YAfter, YBefore = 0;
					
					bool endLoop = true;
					
					while (endLoop) {
						if (y*YBefore < backImg.Height) {
							g.DrawImage(
								defaultBorderWinImg.Images[4],
								new Rectangle(
									0, y * YBefore, // X dest - Y dest
									defaultBorderWinImg.ImageSize.Width, y), // Width dest - Height dest
								0, 0, // X src - Y src
								defaultBorderWinImg.ImageSize.Width, y, // Width src - Height src
								GraphicsUnit.Pixel);
							
							YBefore++;
						} else {
							endLoop = false;
							YAfter = backImg.Height - (y*YBefore);
							
							g.DrawImage(
								defaultBorderWinImg.Images[4],
								new Rectangle(
									0, y * YBefore, // X dest - Y dest
									defaultBorderWinImg.ImageSize.Width, YAfter), // Width dest - Height dest
								0, 0, // X src - Y src
								defaultBorderWinImg.ImageSize.Width, YAfter, // Width src - Height src
								GraphicsUnit.Pixel);
						}
					}
					
					// FIN Calculs pour les etirements
				}
				else // Custom Theme
				{
					// The custom right image follows the same three-piece vertical layout as the
					// left image.
					y = rightImg.Height / 3;
					// DEBUT Calculs pour les etirements
					
					// Etirements du milieu de l'image gauche
					bool endLoop = true;
					int middleWinW = backImg.Height - y * 2, i = 0;
					
						while (endLoop) {
							if (y * i + y < middleWinW) {
								img = GetBorderImg(rightImg, 1); // State : default
								
								// Middle of the image to overlain
								g.DrawImage(
									img,
									new Rectangle(
										0, y + y * i, // X dest - Y dest
										rightImg.Width, y), // Width - height
									0, 0, // X src - Y src
									rightImg.Width, y, // Width - height src
									GraphicsUnit.Pixel);
								
								img.Dispose();
							}
							else {
								endLoop = false;
								
								int lastW = middleWinW - (y * i);
								
								img = GetBorderImg(rightImg, 1); // State : default
								
								// Middle of the image to overlain
								g.DrawImage(
									img,
									new Rectangle(
										0, y + y * i, // X dest - Y dest
										rightImg.Width, lastW), // Width - height
									0, 0, // X src - Y src
									rightImg.Width, lastW, // Width - height src
									GraphicsUnit.Pixel);
								
								img.Dispose();
							}
							i++;
						}
					
					// FIN Calculs pour les etirements
					
					
					// Superposition de l'image de la droite et de la gauche du bord du haut de la fenetre
					
					img = GetBorderImg(rightImg, 0); // State : default
					
					// Left of the image to overlain
					g.DrawImage(
						img,
						new Rectangle(
							0, 0, // X dest - Y dest
							rightImg.Width, y), // Width - height
						0, 0, // X src - Y src
						rightImg.Width, y, // Width - height src
						GraphicsUnit.Pixel);
					
					img.Dispose();
						
					img = GetBorderImg(rightImg, 2); // State : default
					
					// Right of image to overlain
					g.DrawImage(
						img,
						new Rectangle(
							0, backImg.Height - y, // X dest - Y dest
							rightImg.Width, y), // Width - height
						0, 0, // X src - Y src
						rightImg.Width, y, // Width - height src
						GraphicsUnit.Pixel);
					
					img.Dispose();
				}
				
				g.Dispose();

				rightExtPl.BackgroundImage = new Bitmap(backImg);
				backImg.Dispose();
		}
		
		/// <summary>
		/// This order matters only because each method reads its own panel size. All four depend on
		/// SetWindowBorderSize having run.
		/// </summary>
		private void UpdateAllBorder()
		{
			UpdateTopExt();
			UpdateBottomExt();
			UpdateLeftExt();
			UpdateRightExt();
		}
		
		/// <summary>
		/// Panel thickness follows the chosen images. Custom top and bottom images contribute a
		/// third of their height, side images their full width. This must run before the Update*Ext
		/// methods and before button images are sized from topExtPl.Height.
		/// </summary>
		private void SetWindowBorderSize()
		{	
			// Height of the border of the window
			if (topImg == null)
				topExtPl.Height = defaultTopWinImg.ImageSize.Height;
			else
				topExtPl.Height = topImg.Height / 3;
			
			if (bottomImg == null)
				bottomExtPl.Height = defaultBorderWinImg.ImageSize.Height;
			else
				bottomExtPl.Height = bottomImg.Height / 3;
				
			// Width of the left beside and right beside of the window
			if (leftImg == null)
				leftExtPl.Width = defaultBorderWinImg.ImageSize.Width;
			else
				leftExtPl.Width = leftImg.Width;
			
			if (rightImg == null)
				rightExtPl.Width = defaultBorderWinImg.ImageSize.Width;
			else
				rightExtPl.Width = rightImg.Width;
		}
		
		private void UpdateWindowTitle()
		{
			titlePl.Refresh();
		}
		
		/// <summary>
		/// The title text is drawn straight onto the panel on every paint. UpdateWindowTitle only
		/// forces a repaint.
		/// </summary>
		private void titlePl_Paint(object sender, PaintEventArgs e)
		{
			// An empty text colour turns off the title text entirely, shadow included.
			if (var.Theme.Title_TextColor == Color.Empty)
				return;
			
			int x = 0, y = 0;
			String text;
			SizeF strSize;
			Font font = var.Theme.Title_Font;
			SolidBrush sb = new SolidBrush(var.Theme.Title_TextColor);
			SolidBrush sbSec = new SolidBrush(var.Theme.Title_ShadowColor);
			
			e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
			if (var.Theme.Title_AntiAliasing)
				e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
			
			// The title is drawn only when NowCel.X is above 1. Otherwise the bar stays blank.
			if (iconList.NowCel.X > 1) {
				if (iconList.IsRoot)
					text = iconList.RootName + " - XStart";
				else
					text = iconList.GroupName + " - XStart";
				
				strSize = e.Graphics.MeasureString(text, font);
				
				// Pour les noms de groupes trop long
				if (strSize.Width > titlePl.Bounds.Width - 10) { // 10 : Espace pour la mise en forme
					SizeF addStrSize = e.Graphics.MeasureString("...", font);
					do
					{
						// Each pass drops the last character and measures again, down to no
						// character at all when even "..." does not fit.
						text = text.Substring(0, text.Length - 1);
						strSize = e.Graphics.MeasureString(text, font);
					} while (text.Length > 0 && (strSize.Width + addStrSize.Width) > titlePl.Bounds.Width - 10); // 10 : Espace pour la mise en forme
					text += "...";
				}

				
				// The text is measured again after truncation so the alignment uses the final
				// string.
				strSize = e.Graphics.MeasureString(text, font);
				
				// Alignement horizontal
				if (var.Theme.Title_Alignment == "Center")
					x = System.Convert.ToInt32(System.Convert.ToSingle(titlePl.Width - strSize.Width) / 2);
				else if (var.Theme.Title_Alignment == "Right")
					x = System.Convert.ToInt32(titlePl.Width - strSize.Width);
				
				// Text wider than the panel would give a negative x. Clamping keeps its start
				// visible.
				if (x < 0)
					x = 0;
				
				// Vertical alignment
				y = System.Convert.ToInt32(System.Convert.ToSingle(titlePl.Height - strSize.Height) / 2) + var.Theme.TitleBar_TitleOffset;
				
				if (y < 0)
					y = 0;
				
				// Ombre du texte
				if (sbSec.Color != Color.Empty)
					e.Graphics.DrawString(text, font, sbSec, x + 1, y + 1);
				
				// Text of the window (name of the group ou ...)
				e.Graphics.DrawString(text, font, sb, x, y);
			}
			sb.Dispose();
			sbSec.Dispose();
		}

		/// <summary>
		/// These are the values used when no theme sets its own. The shadow colour is left empty,
		/// so no shadow is drawn.
		/// </summary>
		private void SetDefaultVarTheme()
		{
			var.ResetThemeVariables();
		}
		
		/// <summary>
		/// The theme values and border sizes are set first because the button images below take
		/// their height from topExtPl.Height.
		/// </summary>
		private void SetDefaultTheme()
		{
			SetDefaultVarTheme();
			SetWindowBorderSize();
			
			// Image buttons
			hideImg.ImageSize = new Size(defaultButtonImg.ImageSize.Width / 3, topExtPl.Height);
			
			// States 0, 1 and 2 are added in that order, so each image list's index matches the
			// state number.
			Bitmap img = GetButtonImg(defaultButtonImg.Images[0], hideImg.ImageSize, 0, true);
			// A copy is added to the list so the temporary bitmap can be disposed at once.
			hideImg.Images.Add(new Bitmap(img));
			img.Dispose();
			
			img = GetButtonImg(defaultButtonImg.Images[0], hideImg.ImageSize, 1, true);
			hideImg.Images.Add(new Bitmap(img));
			img.Dispose();
			
			img = GetButtonImg(defaultButtonImg.Images[0], hideImg.ImageSize, 2, true);
			hideImg.Images.Add(new Bitmap(img));
			img.Dispose();
			
			upImg.ImageSize = new Size(defaultButtonImg.ImageSize.Width / 3, topExtPl.Height);
			
			img = GetButtonImg(defaultButtonImg.Images[1], upImg.ImageSize, 0);
			upImg.Images.Add(new Bitmap(img));
			img.Dispose();
			
			img = GetButtonImg(defaultButtonImg.Images[1], upImg.ImageSize, 1);
			upImg.Images.Add(new Bitmap(img));
			img.Dispose();
			
			img = GetButtonImg(defaultButtonImg.Images[1], upImg.ImageSize, 2);
			upImg.Images.Add(new Bitmap(img));
			img.Dispose();
			
			previousImg.ImageSize = new Size(defaultButtonImg.ImageSize.Width / 3, topExtPl.Height);
			
			img = GetButtonImg(defaultButtonImg.Images[2], previousImg.ImageSize, 0);
			previousImg.Images.Add(new Bitmap(img));
			img.Dispose();
			
			img = GetButtonImg(defaultButtonImg.Images[2], previousImg.ImageSize, 1);
			previousImg.Images.Add(new Bitmap(img));
			img.Dispose();
			
			img = GetButtonImg(defaultButtonImg.Images[2], previousImg.ImageSize, 2);
			previousImg.Images.Add(new Bitmap(img));
			img.Dispose();
			
			nextImg.ImageSize = new Size(defaultButtonImg.ImageSize.Width / 3, topExtPl.Height);
			
			img = GetButtonImg(defaultButtonImg.Images[3], nextImg.ImageSize, 0);
			nextImg.Images.Add(new Bitmap(img));
			img.Dispose();
			
			img = GetButtonImg(defaultButtonImg.Images[3], nextImg.ImageSize, 1);
			nextImg.Images.Add(new Bitmap(img));
			img.Dispose();
			
			img = GetButtonImg(defaultButtonImg.Images[3], nextImg.ImageSize, 2);
			nextImg.Images.Add(new Bitmap(img));
			img.Dispose();
			
			img = null;
		}
	}
}
