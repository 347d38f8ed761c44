using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Xunit;

namespace XStart.Tests
{
	public class ResourcesTests
	{
		[Fact]
		public void ProgramResourcesHaveTheirTypesAndSizes()
		{
			ResourceManager rm = new ResourceManager("XStart.Properties.Resources", typeof(WindowBox).Assembly);
			Assert.Equal(new Size(16, 16), ((Bitmap)rm.GetObject("auc")).Size);
			Assert.Equal(new Size(224, 50), ((Bitmap)rm.GetObject("Background")).Size);
			Assert.Equal(new Size(224, 50), ((Bitmap)rm.GetObject("Background2")).Size);
			Assert.Equal(new Size(85, 30), ((Bitmap)rm.GetObject("Logo")).Size);
			Assert.Equal(new Size(16, 16), ((Bitmap)rm.GetObject("xstart_16")).Size);
			Assert.Equal(16, ((Icon)rm.GetObject("xstart_16_low")).Width);
			Assert.Equal(20, ((Icon)rm.GetObject("xstart_20")).Width);
			Assert.Equal(22, ((Icon)rm.GetObject("xstart_22")).Width);
			Assert.Equal(24, ((Icon)rm.GetObject("xstart_24")).Width);
		}

		[Fact]
		public void FormResourceSetsGiveTheirImageListsAndIcons()
		{
			ResourceManager wb = new ResourceManager("XStart.WindowBox", typeof(WindowBox).Assembly);
			ImageList buttons = new ImageList();
			buttons.ImageStream = (ImageListStreamer)wb.GetObject("defaultButtonImg.ImageStream");
			ImageList top = new ImageList();
			top.ImageStream = (ImageListStreamer)wb.GetObject("defaultTopWinImg.ImageStream");
			ImageList border = new ImageList();
			border.ImageStream = (ImageListStreamer)wb.GetObject("defaultBorderWinImg.ImageStream");
			Assert.Equal(4, buttons.Images.Count);
			Assert.Equal(new Size(66, 20), buttons.ImageSize);
			Assert.Equal(5, top.Images.Count);
			Assert.Equal(new Size(8, 24), top.ImageSize);
			Assert.Equal(5, border.Images.Count);
			Assert.Equal(new Size(4, 4), border.ImageSize);
			Assert.IsType<Icon>(wb.GetObject("notifyIcon.Icon"));

			foreach (string set in new[] { "Lordero.Dialogs.ThemeBoxEx.ThemeBox", "Lordero.Dialogs.ChangeIconBoxEx.ChangeIconBox", "Lordero.Dialogs.RegistrationBoxEx.RegistrationBox" })
				Assert.IsType<Icon>(new ResourceManager(set, typeof(WindowBox).Assembly).GetObject("$this.Icon"));
			foreach (string set in new[] { "Lordero.Dialogs.ThemeBoxEx.ThemeBox", "Lordero.Dialogs.ChangeIconBoxEx.ChangeIconBox" })
			{
				ImageList check = new ImageList();
				check.ImageStream = (ImageListStreamer)new ResourceManager(set, typeof(WindowBox).Assembly).GetObject("imageList.ImageStream");
				Assert.Equal(1, check.Images.Count);
			}
			ResourceManager tb = new ResourceManager("Lordero.Dialogs.ThemeBoxEx.ThemeBox", typeof(WindowBox).Assembly);
			Assert.IsAssignableFrom<Image>(tb.GetObject("pictureBoxDefault.Image"));
			Assert.IsAssignableFrom<Image>(tb.GetObject("pictureBoxNA.Image"));
		}
	}
}
