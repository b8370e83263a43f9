/*
 * Tests the Form2 player window opened from the main list. One window is reused while it stays
 * open and a new one is made after it closes. Its two arrow buttons move the list selection and
 * wrap at both ends. The Flash "ended" call advances to the next video only when autoplay is on.
 * Selected reads the list's selected index on the form's thread.
 */
using System.Windows.Forms;
using WindowsApplication1;
using Xunit;

public class PlayerTests
{
    /// <summary>
    /// XML of the external call the Flash movie raises when a video ends.
    /// </summary>
    const string Ended = "<invoke name=\"ended\" returntype=\"xml\"><arguments><string>done</string></arguments></invoke>";

    static int Selected(Form1 form)
    {
        return App.Ui(form, () => form.exListBox1.SelectedIndex);
    }

    [Fact]
    public void SelectingAVideoPlaysItInOnePlayerWindowThatOpensAgainAfterClosing()
    {
        Form1 form = App.StartOnline();
        Form2 player = App.Play(form, 1);
        Assert.Equal("Altalio: Bread Baking Basics", App.Ui(player, () => player.Text));
        // Under Mono the player window runs on the main window's thread: two message loops break its timers.
        Assert.False(App.Ui(form, () => player.InvokeRequired));
        // The open window gets the next address escaped as a new window does (App.Play waits for that).
        Assert.Same(player, App.Play(form, 2));
        Assert.Equal("Altalio: Hot Air Balloons", App.Ui(player, () => player.Text));

        App.Ui(player, player.Close);
        Form2 reopened = App.Play(form, 0);
        Assert.NotSame(player, reopened);
        Assert.Single(App.OpenForms(), f => f is Form2);
        Assert.Equal("Altalio: Paper Plane Record", App.Ui(reopened, () => reopened.Text));
        App.Close(form);
    }

    [Fact]
    public void NextAndPreviousMoveTheSelectionWrappingAtTheEndsAndThePlayerFollows()
    {
        Form1 form = App.StartOnline();
        Form2 player = App.Play(form, 2);
        // From the last of three items, toolStripButton2 wraps to index 0. toolStripButton1 then
        // wraps from 0 back to 2.
        App.Click(player, "toolStripButton2");
        Assert.Equal(0, Selected(form));
        App.Click(player, "toolStripButton1");
        Assert.Equal(2, Selected(form));
        App.Click(player, "toolStripButton1");
        Assert.Equal(1, Selected(form));
        Assert.Same(player, App.Play(form, 1));
        App.Close(form);
    }

    [Fact]
    public void TheMoviesCallPlaysTheNextVideoOnlyWithAutoplayOn()
    {
        Form1 form = App.StartOnline();
        Form2 player = App.Play(form, 0);
        // With autoplay on, the ended call moves the selection from 0 to 1.
        App.Ui(player, () => player.axShockwaveFlash1.RaiseFlashCall(Ended));
        Assert.Equal(1, Selected(form));
        App.Play(form, 1);

        App.Click(form, "offToolStripMenuItem1");
        App.Ui(player, () => player.axShockwaveFlash1.RaiseFlashCall(Ended));
        // With autoplay off, the same call leaves the selection at 1.
        Assert.Equal(1, Selected(form));
        App.Close(form);
    }
}
