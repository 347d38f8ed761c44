/*
 * Loads a window theme from a folder under the themes path and applies it to the form. ShowTheme
 * lets the user pick a theme; SetTheme and LoadTheme then release the previous images and choose
 * either SetDefaultTheme or SetCustomTheme. SetCustomTheme resets the theme variables, has
 * SetCustomVarTheme parse theme.ini into @var.Theme, and loads border bitmaps and three-frame
 * button strips. LoadTheme finally copies colors, fonts and resting button frames onto the panels.
 * The same partial class also handles tray clicks and mouse moves over the border panels, sharing
 * state through @var.Window flags such as TrayIsMouseUp and ButtonIsMouseHover.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using System.Management;

using XStart;
using XStart.Libraries;

namespace XStart
{	
	public partial class WindowBox : Form
	{
		private void SetCustomVarTheme()
		{
			FileStream _fs_themeini = null;
			try
			{
				// With no theme.ini the reset values stay in place and only the image files shape
				// the theme.
				if (File.Exists(@var.Path.ThemesPath + "\\" + @var.Theme.Name + "\\theme.ini") == true)
				{
					_fs_themeini = new FileStream(@var.Path.ThemesPath + "\\" + @var.Theme.Name + "\\theme.ini", FileMode.Open, FileAccess.Read);
					StreamReader _sr = new StreamReader(_fs_themeini);
					
					string _buffer = " ";
					string _group = "";
					string[] _datasplit = null;
					
					do
					{
						// ReadLine returns null at end of file, which skips the body and ends the
						// do-while.
						_buffer = _sr.ReadLine();
						
						if (_buffer != null)
						{
							_buffer = met.Ini.RemoveSpace(_buffer);
							
							// GetGroup is given the previous group, so property lines belong to
							// the last header seen. Lines before any header keep the empty group
							// and match no case.
							_group = met.Ini.GetGroup(_buffer, _group);
							
							switch (_group)
							{
								case "[WINDOW]":
									if (met.Ini.GetProperty(_buffer, "backgroundcolor") == true)
									{
										_datasplit = met.Ini.GetValues(_buffer);
										
										// Value is three integers R,G,B. In the default unchecked
										// context the (byte) cast wraps out-of-range numbers, so
										// 300 becomes 44.
										@var.Theme.Window_BackgroundColor = Color.FromArgb((byte) int.Parse(_datasplit[0]), (byte) int.Parse(_datasplit[1]), (byte) int.Parse(_datasplit[2]));
									}
									// Inside the switch, continue jumps to the loop condition, so
									// the next line is read.
									continue;
								
								case "[TITLE BAR]":
									if (met.Ini.GetProperty(_buffer, "items") == true)
									{
										_buffer = _buffer.ToLower();
										
										// The list is parsed only if it mentions "title".
										// Otherwise the code after this block sets the default
										// order H,T,U,P,N with all separators 0.
										if (_buffer.IndexOf("title") != -1)
										{
											_datasplit = met.Ini.GetValues(_buffer);
											
											// Tokens are read in alternating phases. In the
											// separator phase an integer token is consumed as the
											// gap before the next item, and a non-integer token
											// records 0 and is left for the item phase. For
											// example, "hide,5,title,up" gives items H,T,U and
											// separators 0,5,0. A trailing integer, as in
											// "...,up,7", is stored in the slot after the last
											// item.
											bool _changetype = true;
											
											// Holds the item letters as they are parsed. SepItems
											// has six slots: one before each of up to five items,
											// plus one after the last.
											char[] _itemtmp = new char[5];
											
											@var.Theme.TitleBar_SepItems = new int[6];
											
											int j_ = 0, k_ = 0, b_ = 0;
											
											while (b_ < _datasplit.Length)
											{
												if (_changetype == true)
												{
													if (met.Ini.IsIntInString(_datasplit[b_]) == true)
													{
														@var.Theme.TitleBar_SepItems[j_] = int.Parse(_datasplit[b_]);
														
														b_ += 1;
													}
													else
													{
														@var.Theme.TitleBar_SepItems[j_] = 0;
													}
													
													j_ += 1;
													
													_changetype = false;
												}
												else
												{
													switch (_datasplit[b_])
													{
														case "hide":
															_itemtmp[k_] = 'H';
															break;
															
														case "title":
															_itemtmp[k_] = 'T';
															break;
															
														case "up":
															_itemtmp[k_] = 'U';
															break;
															
														case "previous":
															_itemtmp[k_] = 'P';
															break;
															
														case "next":
															_itemtmp[k_] = 'N';
															break;
															
														// Any unknown item name throws away what was parsed
														// and restores the full default order with zero
														// separators. Here k_ is set to 4 and incremented to
														// 5 below, and b_ is moved to the end so the while
														// loop stops.
														default:
															_itemtmp = new char[5]{'H', 'T', 'U', 'P', 'N'};
															
															@var.Theme.TitleBar_SepItems = new int[6];
															
															k_ = 4;
															
															b_ = _datasplit.Length;
															break;
													}
													
													b_ += 1;
													
													_changetype = true;
													
													k_ += 1;
												}
											}
											
											// The result array is sized to the k_ letters actually
											// parsed.
											@var.Theme.TitleBar_Items = new char[k_];
											
											for (int i_ = 0; i_ < k_; i_ += 1)
											{
												@var.Theme.TitleBar_Items[i_] = _itemtmp[i_];
											}
											
											continue;
										}
										
										@var.Theme.TitleBar_Items = new char[5]{'H', 'T', 'U', 'P', 'N'};
										
										@var.Theme.TitleBar_SepItems = new int[6];
										
										continue;
									}
									else if (met.Ini.GetProperty(_buffer, "buttonsoffset") == true)
									{
										// A single integer read with GetValue rather than a comma
										// list.
										_datasplit[0] = met.Ini.GetValue(_buffer);
										
										@var.Theme.TitleBar_ButtonsOffset = int.Parse(_datasplit[0]);
										
										continue;
									}
									else if (met.Ini.GetProperty(_buffer, "titleoffset") == true)
									{
										_datasplit[0] = met.Ini.GetValue(_buffer);
										
										@var.Theme.TitleBar_TitleOffset = int.Parse(_datasplit[0]);
										
										continue;
									}
									else if (met.Ini.GetProperty(_buffer, "hideiconoffset") == true)
									{
										// The words no/false/disabled/empty place the icon at X
										// -10000. Any other value must be two integers, X then Y.
										_datasplit = met.Ini.GetValues(_buffer);
										
										switch (_datasplit[0].ToLower())
										{
											case "no":
											case "false":
											case "disabled":
											case "empty":
												@var.Theme.TitleBar_HideIconOffset = new Point(-10000, 0);
												break;
												
											default:
												@var.Theme.TitleBar_HideIconOffset = new Point(int.Parse(_datasplit[0]), int.Parse(_datasplit[1]));
												break;
										}
										
										continue;
									}
									
									// Other keys in this group are ignored.
									continue;
									
								case "[TITLE]":
									// Value is name, size, style. Style words are matched as
									// substrings, so "bolditalic" sets both flags. A font that is
									// not installed falls back to Tahoma 9 regular and ignores the
									// given size and style.
									if (met.Ini.GetProperty(_buffer, "font") == true)
									{
										_datasplit = met.Ini.GetValues(_buffer);
										
										_datasplit[2] = _datasplit[2].ToLower();
										
										FontStyle _fs = FontStyle.Regular;
										
										if (_datasplit[2].IndexOf("bold") != -1) {_fs |= FontStyle.Bold;}
										if (_datasplit[2].IndexOf("italic") != -1) {_fs |= FontStyle.Italic;}
										if (_datasplit[2].IndexOf("underline") != -1) {_fs |= FontStyle.Underline;}
										
										if (met.Utility.CheckFontInstalled(_datasplit[0]) == true)
										{
											@var.Theme.Title_Font = new Font(_datasplit[0], float.Parse(_datasplit[1]), _fs, GraphicsUnit.Point, 0);
										}
										else
										{
											@var.Theme.Title_Font = new Font("Tahoma", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
										}
									}
									else if (met.Ini.GetProperty(_buffer, "textcolor") == true)
									{
										// The disable words give Color.Empty; anything else must
										// be three integers R,G,B.
										_datasplit = met.Ini.GetValues(_buffer);
										
										switch (_datasplit[0].ToLower())
										{
											case "no":
											case "false":
											case "disabled":
											case "empty":
												@var.Theme.Title_TextColor = Color.Empty;
												break;
												
											default:
												@var.Theme.Title_TextColor = Color.FromArgb((byte) int.Parse(_datasplit[0]), (byte) int.Parse(_datasplit[1]), (byte) int.Parse(_datasplit[2]));
												break;
										}
									}
									else if (met.Ini.GetProperty(_buffer, "shadowcolor") == true)
									{
										_datasplit = met.Ini.GetValues(_buffer);
										
										switch (_datasplit[0].ToLower())
										{
											case "no":
											case "false":
											case "disabled":
											case "empty":
												@var.Theme.Title_ShadowColor = Color.Empty;
												break;
												
											default:
												@var.Theme.Title_ShadowColor = Color.FromArgb((byte) int.Parse(_datasplit[0]), (byte) int.Parse(_datasplit[1]), (byte) int.Parse(_datasplit[2]));
												break;
										}
									}
									else if (met.Ini.GetProperty(_buffer, "alignment") == true)
									{
										// Only center and right are recognised; any other value,
										// including a typo, gives "Left".
										_datasplit[0] = met.Ini.GetValue(_buffer).ToLower();
										
										switch (_datasplit[0])
										{
											case "center":
												@var.Theme.Title_Alignment = "Center";
												break;
												
											case "right":
												@var.Theme.Title_Alignment = "Right";
												break;
												
											default:
												@var.Theme.Title_Alignment = "Left";
												break;
										}
									}
									else if (met.Ini.GetProperty(_buffer, "antialiasing") == true)
									{
										// Only yes/true/enabled switch antialiasing on; every
										// other value turns it off.
										_datasplit[0] = met.Ini.GetValue(_buffer).ToLower();
										
										switch (_datasplit[0])
										{
											case "yes":
											case "true":
											case "enabled":
												@var.Theme.Title_AntiAliasing = true;
												break;
												
											default:
												@var.Theme.Title_AntiAliasing = false;
												break;
										}
									}
									break;
									
								case "[ICONS]":
									// Same font format as the title, but the fallback size is
									// 8.25.
									if (met.Ini.GetProperty(_buffer, "font") == true)
									{
										_datasplit = met.Ini.GetValues(_buffer);
										
										_datasplit[2] = _datasplit[2].ToLower();
										
										FontStyle _fs = FontStyle.Regular;
										
										if (_datasplit[2].IndexOf("bold") != -1) {_fs |= FontStyle.Bold;}
										if (_datasplit[2].IndexOf("italic") != -1) {_fs |= FontStyle.Italic;}
										if (_datasplit[2].IndexOf("underline") != -1) {_fs |= FontStyle.Underline;}
										
										if (met.Utility.CheckFontInstalled(_datasplit[0]) == true)
										{
											@var.Theme.Icons_Font = new Font(_datasplit[0], float.Parse(_datasplit[1]), _fs, GraphicsUnit.Point, 0);
										}
										else
										{
											@var.Theme.Icons_Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
										}
									}
									else if (met.Ini.GetProperty(_buffer, "textcolor") == true)
									{
										// Unlike the title colors, this value has no disable words
										// and must always be three numbers.
										_datasplit = met.Ini.GetValues(_buffer);
										
										@var.Theme.Icons_TextColor = Color.FromArgb((byte) int.Parse(_datasplit[0]), (byte) int.Parse(_datasplit[1]), (byte) int.Parse(_datasplit[2]));
									}
									break;
							}
						}
					}
					while (_buffer != null);
					
					// Closing the reader also closes the underlying FileStream on the success
					// path.
					_sr.Close();
				}
			}
			catch (Exception) { if (_fs_themeini != null) _fs_themeini.Close(); }
		}
		
		/// <summary>
		/// Builds a custom theme from image files in the theme folder after resetting and parsing
		/// the theme variables. If anything throws, it switches the theme name to ##default and
		/// calls SetDefaultTheme, so LoadTheme always ends up with some theme.
		/// </summary>
		private void SetCustomTheme()
		{
			// GetFullPath with a trailing separator lets the file names below be appended
			// directly.
			string _paththeme = Path.GetFullPath(@var.Path.ThemesPath + "\\" + @var.Theme.Name + "\\");
			
			@var.ResetThemeVariables();
			
			SetCustomVarTheme();
			
			Image _tmp_i = null;
			try
			{
				// On OS major version 5 or later the plain file is preferred and the _9x file is
				// the fallback; older versions reverse that preference. With neither file present
				// the edge image is null. The same pattern repeats for all four edges.
				if (@var.Product.OSVersion.Major >= 5)
				{
					if (File.Exists(_paththeme + "window_top.png") == true) {topImg = new Bitmap(_paththeme + "window_top.png");}
					else if (File.Exists(_paththeme + "window_top_9x.png") == true) {topImg = new Bitmap(_paththeme + "window_top_9x.png");}
					else {topImg = null;}
				}
				else
				{
					if (File.Exists(_paththeme + "window_top_9x.png") == true) {topImg = new Bitmap(_paththeme + "window_top_9x.png");}
					else if (File.Exists(_paththeme + "window_top.png") == true) {topImg = new Bitmap(_paththeme + "window_top.png");}
					else {topImg = null;}
				}
				
				if (@var.Product.OSVersion.Major >= 5)
				{
					if (File.Exists(_paththeme + "window_bottom.png") == true) {bottomImg = new Bitmap(_paththeme + "window_bottom.png");}
					else if (File.Exists(_paththeme + "window_bottom_9x.png") == true) {bottomImg = new Bitmap(_paththeme + "window_bottom_9x.png");}
					else {bottomImg = null;}
				}
				else
				{
					if (File.Exists(_paththeme + "window_bottom_9x.png") == true) {bottomImg = new Bitmap(_paththeme + "window_bottom_9x.png");}
					else if (File.Exists(_paththeme + "window_bottom.png") == true) {bottomImg = new Bitmap(_paththeme + "window_bottom.png");}
					else {bottomImg = null;}
				}
				
				if (@var.Product.OSVersion.Major >= 5)
				{
					if (File.Exists(_paththeme + "window_left.png") == true) {leftImg = new Bitmap(_paththeme + "window_left.png");}
					else if (File.Exists(_paththeme + "window_left_9x.png") == true) {leftImg = new Bitmap(_paththeme + "window_left_9x.png");}
					else {leftImg = null;}
				}
				else
				{
					if (File.Exists(_paththeme + "window_left_9x.png") == true) {leftImg = new Bitmap(_paththeme + "window_left_9x.png");}
					else if (File.Exists(_paththeme + "window_left.png") == true) {leftImg = new Bitmap(_paththeme + "window_left.png");}
					else {leftImg = null;}
				}
				
				if (@var.Product.OSVersion.Major >= 5)
				{
					if (File.Exists(_paththeme + "window_right.png") == true) {rightImg = new Bitmap(_paththeme + "window_right.png");}
					else if (File.Exists(_paththeme + "window_right_9x.png") == true) {rightImg = new Bitmap(_paththeme + "window_right_9x.png");}
					else {rightImg = null;}
				}
				else
				{
					if (File.Exists(_paththeme + "window_right_9x.png") == true) {rightImg = new Bitmap(_paththeme + "window_right_9x.png");}
					else if (File.Exists(_paththeme + "window_right.png") == true) {rightImg = new Bitmap(_paththeme + "window_right.png");}
					else {rightImg = null;}
				}
				
				// Runs after all four edge bitmaps are assigned and before the button lists read
				// topExtPl.Height for their frame height.
				SetWindowBorderSize();
				
				// A button image is a horizontal strip of three state frames. Each frame is a
				// third of the strip width and as tall as the top bar, so a 60-pixel strip gives
				// 20-pixel frames. Frames are added in order 0,1,2: LoadTheme shows frame 0 and
				// window_MouseMove shows frame 1 on hover.
				if (File.Exists(_paththeme + "button_hide.png") == true)
				{
					_tmp_i = Image.FromFile(_paththeme + "button_hide.png");
					
					hideImg.ImageSize = new Size(_tmp_i.Width / 3, topExtPl.Height);
					
					Bitmap _b = GetButtonImg(_tmp_i, hideImg.ImageSize, 0, true);
					
					// new Bitmap(_b) makes a separate bitmap for the list, so _b can be disposed
					// right after.
					hideImg.Images.Add(new	Bitmap(_b));
					
					_b.Dispose();
					
					_b = GetButtonImg(_tmp_i, hideImg.ImageSize, 1, true);
					
					hideImg.Images.Add(new	Bitmap(_b));
					
					_b.Dispose();
					
					_b = GetButtonImg(_tmp_i, hideImg.ImageSize, 2, true);
					
					hideImg.Images.Add(new	Bitmap(_b));
					
					_b.Dispose();
					
					_tmp_i.Dispose();
				}
				else
				{
					// Without a theme file the built-in strips are used: entry 0 for hide, 1 for
					// up, 2 for previous and 3 for next.
					hideImg.ImageSize = new Size(defaultButtonImg.ImageSize.Width / 3, topExtPl.Height);
					
					Bitmap _b = GetButtonImg(defaultButtonImg.Images[0], hideImg.ImageSize, 0, true);
					
					hideImg.Images.Add(new	Bitmap(_b));
					
					_b.Dispose();
					
					_b = GetButtonImg(defaultButtonImg.Images[0], hideImg.ImageSize, 1, true);
					
					hideImg.Images.Add(new	Bitmap(_b));
					
					_b.Dispose();
					
					_b = GetButtonImg(defaultButtonImg.Images[0], hideImg.ImageSize, 2, true);
					
					hideImg.Images.Add(new	Bitmap(_b));
					
					_b.Dispose();
				}
				
				if (File.Exists(_paththeme + "button_up.png") == true)
				{
					_tmp_i = Image.FromFile(_paththeme + "button_up.png");
					
					upImg.ImageSize = new Size(_tmp_i.Width / 3, topExtPl.Height);
					
					Bitmap _b = GetButtonImg(_tmp_i, upImg.ImageSize, 0);
					
					upImg.Images.Add(new	Bitmap(_b));
					
					_b.Dispose();
					
					_b = GetButtonImg(_tmp_i, upImg.ImageSize, 1);
					
					upImg.Images.Add(new	Bitmap(_b));
					
					_b.Dispose();
					
					_b = GetButtonImg(_tmp_i, upImg.ImageSize, 2);
					
					upImg.Images.Add(new	Bitmap(_b));
					
					_b.Dispose();
					
					_tmp_i.Dispose();
				}
				else
				{
					upImg.ImageSize = new Size(defaultButtonImg.ImageSize.Width / 3, topExtPl.Height);
					
					Bitmap _b = GetButtonImg(defaultButtonImg.Images[1], upImg.ImageSize, 0);
					
					upImg.Images.Add(new	Bitmap(_b));
					
					_b.Dispose();
					
					_b = GetButtonImg(defaultButtonImg.Images[1], upImg.ImageSize, 1);
					
					upImg.Images.Add(new	Bitmap(_b));
					
					_b.Dispose();
					
					_b = GetButtonImg(defaultButtonImg.Images[1], upImg.ImageSize, 2);
					
					upImg.Images.Add(new	Bitmap(_b));
					
					_b.Dispose();
				}
				
				if (File.Exists(_paththeme + "button_previous.png") == true)
				{
					_tmp_i = Image.FromFile(_paththeme + "button_previous.png");
					
					previousImg.ImageSize = new Size(_tmp_i.Width / 3, topExtPl.Height);
					
					Bitmap _b = GetButtonImg(_tmp_i, previousImg.ImageSize, 0);
					
					previousImg.Images.Add(new	Bitmap(_b));
					
					_b.Dispose();
					
					_b = GetButtonImg(_tmp_i, previousImg.ImageSize, 1);
					
					previousImg.Images.Add(new	Bitmap(_b));
					
					_b.Dispose();
					
					_b = GetButtonImg(_tmp_i, previousImg.ImageSize, 2);
					
					previousImg.Images.Add(new	Bitmap(_b));
					
					_b.Dispose();
					
					_tmp_i.Dispose();
				}
				else
				{
					previousImg.ImageSize = new Size(defaultButtonImg.ImageSize.Width / 3, topExtPl.Height);
					
					Bitmap _b = GetButtonImg(defaultButtonImg.Images[2], previousImg.ImageSize, 0);
					
					previousImg.Images.Add(new	Bitmap(_b));
					
					_b.Dispose();
					
					_b = GetButtonImg(defaultButtonImg.Images[2], previousImg.ImageSize, 1);
					
					previousImg.Images.Add(new	Bitmap(_b));
					
					_b.Dispose();
					
					_b = GetButtonImg(defaultButtonImg.Images[2], previousImg.ImageSize, 2);
					
					previousImg.Images.Add(new	Bitmap(_b));
					
					_b.Dispose();
				}
				
				if (File.Exists(_paththeme + "button_next.png") == true)
				{
					_tmp_i = Image.FromFile(_paththeme + "button_next.png");
					
					nextImg.ImageSize = new Size(_tmp_i.Width / 3, topExtPl.Height);
					
					Bitmap _b = GetButtonImg(_tmp_i, nextImg.ImageSize, 0);
					
					nextImg.Images.Add(new	Bitmap(_b));
					
					_b.Dispose();
					
					_b = GetButtonImg(_tmp_i, nextImg.ImageSize, 1);
					
					nextImg.Images.Add(new	Bitmap(_b));
					
					_b.Dispose();
					
					_b = GetButtonImg(_tmp_i, nextImg.ImageSize, 2);
					
					nextImg.Images.Add(new	Bitmap(_b));
					
					_b.Dispose();
					
					_tmp_i.Dispose();
				}
				else
				{
					nextImg.ImageSize = new Size(defaultButtonImg.ImageSize.Width / 3, topExtPl.Height);
					
					Bitmap _b = GetButtonImg(defaultButtonImg.Images[3], nextImg.ImageSize, 0);
					
					nextImg.Images.Add(new	Bitmap(_b));
					
					_b.Dispose();
					
					_b = GetButtonImg(defaultButtonImg.Images[3], nextImg.ImageSize, 1);
					
					nextImg.Images.Add(new	Bitmap(_b));
					
					_b.Dispose();
					
					_b = GetButtonImg(defaultButtonImg.Images[3], nextImg.ImageSize, 2);
					
					nextImg.Images.Add(new	Bitmap(_b));
					
					_b.Dispose();
				}
			}
			catch (Exception)
			{
				// Releases the strip being cut, if any, before falling back to the default theme.
				if (_tmp_i != null) _tmp_i.Dispose();
				@var.Theme.Name = "##default";
				
				SetDefaultTheme();
			}
		}
		
		/// <summary>
		/// Disposes the old edge bitmaps and clears the button lists before reloading.
		/// SetCustomTheme appends frames, so without the clear, indices 0 and 1 would still hold
		/// the previous theme's frames. A named theme whose folder is missing falls back to
		/// ##default. Borders, title items, button backgrounds, colors and fonts are then applied
		/// from the loaded theme.
		/// </summary>
		private void LoadTheme()
		{
			if (topImg != null) {topImg.Dispose();}
			if (bottomImg != null) {bottomImg.Dispose();}
			if (leftImg != null) {leftImg.Dispose();}
			if (rightImg != null) {rightImg.Dispose();}
			
			topImg = null;
			bottomImg = null;
			leftImg = null;
			rightImg = null;
			
			hideImg.Images.Clear();
			upImg.Images.Clear();
			previousImg.Images.Clear();
			nextImg.Images.Clear();
			
			if (@var.Theme.Name == "##default")
			{
				SetDefaultTheme();
			}
			else
			{
				if (Directory.Exists(@var.Path.ThemesPath + "\\" + @var.Theme.Name) == true)
				{
					SetCustomTheme();
				}
				else
				{
					@var.Theme.Name = "##default";
					
					SetDefaultTheme();
				}
			}
			
			UpdateAllBorder();
			
			UpdateTitleBarItems();
			
			// Frame 0 is the resting state of each button.
			hidePl.BackgroundImage = hideImg.Images[0];
			upPl.BackgroundImage = upImg.Images[0];
			previousPl.BackgroundImage = previousImg.Images[0];
			nextPl.BackgroundImage = nextImg.Images[0];
			
			// The same background color is applied to the icon list and all four inner panels so
			// they read as one surface.
			iconList.BackColor = @var.Theme.Window_BackgroundColor;
			topIntPl.BackColor = @var.Theme.Window_BackgroundColor;
			bottomIntPl.BackColor = @var.Theme.Window_BackgroundColor;
			leftIntPl.BackColor = @var.Theme.Window_BackgroundColor;
			rightIntPl.BackColor = @var.Theme.Window_BackgroundColor;
			
			iconList.Font = @var.Theme.Icons_Font;
			iconList.ForeColor = @var.Theme.Icons_TextColor;
						
			// Repaints the title so the new title font and colors take effect.
			titlePl.Refresh();
		}
		
		/// <summary>
		/// After loading, sets both the background and text choices back to their Default options.
		/// It then saves the theme name and both color settings.
		/// </summary>
		private void SetTheme()
		{
			LoadTheme();
			
			setBackDefault.Checked = true;
			setBackCustom.Checked = false;
			
			setTextDefault.Checked = true;
			setTextCustom.Checked = false;
			
			WriteSettings("Theme Name");
			WriteSettings("Back Color");
			WriteSettings("Text Color");
		}
		
		private void ShowTheme()
		{
			ShowTheme(null);
		}
		
		/// <summary>
		/// Hides the window and shows the theme chooser as a modal dialog; newTheme is passed
		/// through to it and may be null. ProcessMessageData is set to "-2" for the duration of the
		/// dialog and cleared to null afterwards. On OK the theme is applied, the window and
		/// tooltips are refreshed, Opacity is set to 1 and the window is shown.
		/// </summary>
		private void ShowTheme(string newTheme)
		{
			DialogPrep(true);
			
			@var.Window.ProcessMessageData = "-2";
			
			// Taken before WindowHide so that cancelling can restore the earlier visibility. The
			// dialog itself receives this.Visible read after hiding.
			bool _wasvisible = this.Visible;
			
			WindowHide();
			
			themeBox = new Lordero.Dialogs.ThemeBoxEx.ThemeBox(@var.Theme.Name, newTheme, this.Visible);
			
			if (themeBox.ShowDialog(this) == DialogResult.OK)
			{
				if (themeBox.SelectedTheme == "##default")
				{
					@var.Theme.Name = "##default";
				}
				else
				{
					@var.Theme.Name = themeBox.SelectedTheme;
				}
				
				SetTheme();
				
				UpdateWindow(true);
				
				UpdateToolTip();
				
				buttonToolTip.SetToolTip(hidePl, lang.Text("HideISettings"));
				
				Opacity = 1;
				
				WindowShow();
			}
			else
			{
				// On cancel the window is shown again only if it was visible before the dialog
				// opened.
				if (_wasvisible == true)
				{
					WindowShow();
				}
			}
			
			themeBox.Close();
			themeBox = null;
			
			DialogPrep(false);
			
			@var.Window.ProcessMessageData = null;
		}
		
		/// <summary>
		/// A right press builds the tray context menu. Any other button sets the flag that
		/// tray_Click checks.
		/// </summary>
		private void tray_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				CreateDefaultWindowMenu();
				
				OpeningSetMenu();
			}
			else
			{
				@var.Window.TrayIsMouseUp = true;
			}
		}
		
		/// <summary>
		/// Toggles the window only after a non-right press, so the click that follows a right press
		/// on the tray icon does not toggle it. The flag is cleared so each press toggles at most
		/// once, and only when the tray icon has a context menu strip.
		/// </summary>
		private void tray_Click(object sender, EventArgs e)
		{
			if (@var.Window.TrayIsMouseUp == false)
			{
				return;
			}
			
			@var.Window.TrayIsMouseUp = false;
			
			if (notifyIcon.ContextMenuStrip != null)
			{
				WindowShowHide();
			}
		}
		
		/// <summary>
		/// Shared MouseMove handler for the border panels and the panels inside the title bar.
		/// Title-bar children are mapped to their parent's name so they are treated as the top
		/// border. While WindowDragDisable is set, the cursor shape chosen earlier selects the
		/// DoWindowMouseMove arguments; otherwise the pointer position chooses the cursor.
		/// </summary>
		private void window_MouseMove(object sender, MouseEventArgs e)
		{
			Panel _p = (Panel) sender;
			
			string _pn = _p.Name;
			
			switch (_pn)
			{
				case "hidePl":
				case "titlePl":
				case "upPl":
				case "previousPl":
				case "nextPl":
				case "sepPl":
					_pn = _p.Parent.Name;
					break;
			}
			
			switch (_pn)
			{
				case "topExtPl":
					if (@var.Window.WindowDragDisable == true)
					{
						DoButtonMouseLeave();
						
						if (this.Cursor == Cursors.SizeNWSE)
						{
							// Across the border cases, the first argument is 2 for the left side
							// and 1 for the right, and the second is 2 for the top and 1 for the
							// bottom. A 0 is used for the axis that a pure edge does not touch.
							DoWindowMouseMove(2, 2);
						}
						else if (this.Cursor == Cursors.SizeNESW)
						{
							DoWindowMouseMove(1, 2);
						}
						else if (this.Cursor == Cursors.SizeNS)
						{
							DoWindowMouseMove(0, 2);
						}
					}
					else
					{
						// The position is mapped to topExtPl because e is relative to the sender,
						// which may be a child panel. With a width of 200, X=197 or (X=190, Y=2)
						// gives SizeNESW, (X=100, Y=2) gives SizeNS and (X=2, Y=10) gives
						// SizeNWSE.
						Point _p_mp = topExtPl.PointToClient(Cursor.Position);
						
						if ((_p_mp.X < 4) || ((_p_mp.X < 18) && (_p_mp.Y < 4)))
						{
							Cursor = Cursors.SizeNWSE;
							DoButtonMouseLeave();
						}
						else if ((_p_mp.X > topExtPl.Width - 3 - 1) || ((_p_mp.X > topExtPl.Width - 17 - 1) && (_p_mp.Y < 4)))
						{
							Cursor = Cursors.SizeNESW;
							DoButtonMouseLeave();
						}
						else if (_p_mp.Y < 4)
						{
							Cursor = Cursors.SizeNS;
							DoButtonMouseLeave();
						}
						else
						{
							Cursor = Cursors.Default;
							
							// Each button switches to hover frame 1 only once per entry, tracked
							// by ButtonIsMouseHover, and moves with the right button held are
							// skipped.
							switch (_p.Name)
							{
								case "hidePl":
									if (e.Button == MouseButtons.Right) {break;}
									
									if (@var.Window.ButtonIsMouseHover != "hidePl")
									{
										hidePl.BackgroundImage = hideImg.Images[1];
										buttonToolTip.Active = true;
										
										@var.Window.ButtonIsMouseHover = "hidePl";
									}
									break;
								
								case "upPl":
									if (e.Button == MouseButtons.Right) {break;}
									
									if (@var.Window.ButtonIsMouseHover != "upPl")
									{
										upPl.BackgroundImage = upImg.Images[1];
										buttonToolTip.Active = true;
										
										@var.Window.ButtonIsMouseHover = "upPl";
									}
									break;
								
								case "previousPl":
									if (e.Button == MouseButtons.Right) {break;}
									
									if (@var.Window.ButtonIsMouseHover != "previousPl")
									{
										previousPl.BackgroundImage = previousImg.Images[1];
										buttonToolTip.Active = true;
										
										@var.Window.ButtonIsMouseHover = "previousPl";
									}
									break;
								
								case "nextPl":
									if (e.Button == MouseButtons.Right) {break;}
									
									if (@var.Window.ButtonIsMouseHover != "nextPl")
									{
										nextPl.BackgroundImage = nextImg.Images[1];
										buttonToolTip.Active = true;
										
										@var.Window.ButtonIsMouseHover = "nextPl";
									}
									break;
									
								case "titlePl":
									DoButtonMouseLeave();
									
									if (Environment.OSVersion.Platform == PlatformID.Win32NT)
									{
										if (e.Button == MouseButtons.Right) {break;}
										
										// IsMouseDown is cleared before the move is handed to
										// met.Explorer.MoveForm, so the next mouse move does not
										// start another drag. Docking is then updated, and if the
										// position changed the centre location is recomputed and
										// saved.
										if (titlePl.IsMouseDown == true)
										{
											titlePl.IsMouseDown = false;
											
											met.Explorer.MoveForm(Handle);
											
											UpdateWindowDocking();
											
											if (@var.Window.WindowChangedPos == true)
											{
												GetCenterWindowLocation();
												
												WriteSettings("Window Location");
											}
										}
									}
									break;
							}
						}
					}
					break;
				
				case "leftExtPl":
					if (@var.Window.WindowDragDisable == true)
					{
						if (this.Cursor == Cursors.SizeWE)
						{
							DoWindowMouseMove(2, 0);
						}
					}
					else
					{
						// The left edge resizes from its 4-pixel outer column.
						if (e.X < 4)
						{
							Cursor = Cursors.SizeWE;
						}
						else
						{
							Cursor = Cursors.Default;
						}
					}
					break;
				
				case "rightExtPl":
					if (@var.Window.WindowDragDisable == true)
					{
						if (this.Cursor == Cursors.SizeWE)
						{
							DoWindowMouseMove(1, 0);
						}
					}
					else
					{
						// X above Width-4 is the 3-pixel outer column of the right edge.
						if (e.X > rightExtPl.Width - 3 - 1)
						{
							Cursor = Cursors.SizeWE;
						}
						else
						{
							Cursor = Cursors.Default;
						}
					}
					break;
				
				case "bottomExtPl":
					if (@var.Window.WindowDragDisable == true)
					{
						if (this.Cursor == Cursors.SizeNWSE)
						{
							DoWindowMouseMove(1, 1);
						}
						else if (this.Cursor == Cursors.SizeNESW)
						{
							DoWindowMouseMove(2, 1);
						}
						else if (this.Cursor == Cursors.SizeNS)
						{
							DoWindowMouseMove(0, 1);
						}
					}
					else
					{
						// These are the mirror of the top edge: the left corner gets NESW, the
						// right corner NWSE and the bottom 3 rows NS. The corner zones reach 17
						// pixels along the bottom rows.
						if ((e.X < 4) || ((e.X < 18) && (e.Y > bottomExtPl.Height - 3 - 1)))
						{
							Cursor = Cursors.SizeNESW;
						}
						else if ((e.X > bottomExtPl.Width - 3 - 1) || ((e.X > bottomExtPl.Width - 17 - 1) && (e.Y > bottomExtPl.Height - 3 - 1)))
						{
							Cursor = Cursors.SizeNWSE;
						}
						else if (e.Y > bottomExtPl.Height - 3 - 1)
						{
							Cursor = Cursors.SizeNS;
						}
						else
						{
							Cursor = Cursors.Default;
						}
					}
					break;
			}
		}
	}
}
