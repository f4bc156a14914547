/*
 * Tests a message box shown through a DialogHost by the program's dialog service, checking which
 * buttons it offers, that Ctrl+C copies its text, and that clicking a button completes the pending
 * result and closes the box. Click is shared with the license view tests: it refreshes layout and
 * sends a left mouse press and release at the centre of a control.
 */
using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Headless;
using Avalonia.Headless.XUnit;
using Avalonia.Input;
using Avalonia.Input.Platform;
using Avalonia.Threading;
using Avalonia.VisualTree;
using SYRAVEX.Avalonia;
using SYRAVEX.Avalonia.ViewModels;
using SYRAVEX.Avalonia.Views;
using Xunit;

namespace CytaRen.Tests.Ui
{
    public class MessageBoxTests
    {
        [AvaloniaFact]
        public void A_message_box_returns_the_button_pressed_and_copies_its_text()
        {
            // The Identifier must match the name given to DialogServiceFactory.Create, or the
            // service has no host to open the dialog in.
            var host = new DialogHost.DialogHost { Identifier = "MainDialogHost", Content = new TextBlock { Text = "main" } };
            // The program's ViewLocator turns the view model into its view the same way.
            host.DataTemplates.Add(new FuncDataTemplate<MessageBoxViewModel>((_, _) => new MessageBoxView()));
            var window = new Window { Width = 800, Height = 600, Content = host };
            window.Show();

            var result = new DialogServiceFactory().Create("MainDialogHost")
                .ShowMessageBox("Flash", "Write the image?", MessageBoxButtons.OkCancel, MessageBoxIcon.Warning);
            Dispatcher.UIThread.RunJobs();

            // Only effectively visible buttons are compared, in visual-tree order.
            var buttons = host.GetVisualDescendants().OfType<Button>().Where(x => x.IsEffectivelyVisible).ToList();
            Assert.Equal(new object[] { "Ok", "Cancel" }, buttons.Select(x => x.Content));

            window.KeyPressQwerty(PhysicalKey.C, RawInputModifiers.Control);
            // The copied text is the title and the message joined by a newline.
            Assert.Equal("Flash\nWrite the image?", window.Clipboard!.TryGetTextAsync().Result);

            Click(window, buttons[1]);
            Assert.True(result.IsCompleted);
            Assert.Equal(MessageBoxResult.Cancel, result.Result);
            Assert.Empty(host.GetVisualDescendants().OfType<MessageBoxView>());
        }

        internal static void Click(Window window, Control control)
        {
            window.UpdateLayout();
            // Bounds are local to the control, so its centre is translated into window coordinates
            // before the mouse events are sent there.
            var center = control.TranslatePoint(new Point(control.Bounds.Width / 2, control.Bounds.Height / 2), window)!.Value;
            window.MouseDown(center, MouseButton.Left);
            window.MouseUp(center, MouseButton.Left);
            Dispatcher.UIThread.RunJobs();
        }
    }
}
