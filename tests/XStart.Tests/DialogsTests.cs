using System.Linq;
using System.Windows.Forms;
using Lordero.Dialogs.InputBoxEx;
using Lordero.Dialogs.MsgBoxEx;
using Xunit;

namespace XStart.Tests
{
	public class DialogsTests
	{
		[Fact]
		public void MsgBoxReturnsPressedButtonAndCheckBoxState()
		{
			MsgBox box = new MsgBox("Exit?", "Exit", MessageBoxButtons.YesNo, MessageBoxIcon.Question, false, "Don't show again");
			box.Shown += (s, e) =>
			{
				((CheckBox)box.Controls["disableBox"]).Checked = true;
				((Button)box.Controls["yesButton"]).PerformClick();
			};

			Assert.Equal(DialogResult.Yes, box.ShowDialog());
			Assert.True(box.DisableWindow);
			box.Close();
		}

		[Fact]
		public void MsgBoxProxyButtonReturnsCancel()
		{
			MsgBox box = new MsgBox("No connection", "Updates", true, MessageBoxIcon.Exclamation, false);
			box.Shown += (s, e) => ((Button)box.Controls["proxyButton"]).PerformClick();

			Assert.Equal(DialogResult.Cancel, box.ShowDialog());
			box.Close();
		}

		[Fact]
		public void InputBoxCancelGivesOkFalse()
		{
			Timer timer = new Timer();
			timer.Tick += (s, e) =>
			{
				timer.Stop();
				Form box = Application.OpenForms.OfType<InputBox>().Single();
				((TextBox)box.Controls["textBox"]).Text = "typed";
				((Button)box.Controls["cancelButton"]).PerformClick();
			};
			timer.Start();

			InputBoxResult result = InputBox.Show("Name:", "Rename", "old");
			timer.Dispose();

			Assert.False(result.OK);
		}
	}
}
