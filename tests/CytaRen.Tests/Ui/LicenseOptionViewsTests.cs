/*
 * Headless UI tests that bind each license option view to a fresh license model's option view
 * model, operate its controls, and check the values the model receives. Show puts a view in a
 * window and drains the UI dispatcher so that bindings and layout are in place before the visual
 * tree is searched. Toggle reuses MessageBoxTests.Click to press a ToggleSwitch picked by its
 * position in that tree. The tests cover the switch views, typing a CAN controller count, and a
 * runtime option whose expiry date comes from a chosen start date and a combo box value.
 */
using System;
using System.Linq;
using Avalonia.Controls;
using Avalonia.Headless;
using Avalonia.Headless.XUnit;
using Avalonia.Threading;
using Avalonia.VisualTree;
using GarveRen.Avalonia.ViewModels;
using GarveRen.Avalonia.Views;
using GarveRen.Core;
using SYRAVEXDevice.Infos;
using Xunit;

namespace CytaRen.Tests.Ui
{
    public class LicenseOptionViewsTests
    {
        private readonly LicenseModelFactory<LicenseModelViewModel> factory = new(new HardwareInfoMapping(false));

        /// <summary>
        /// Each test calls this for its own model, so option values set by one test never reach
        /// another; the cast is needed because Create's result is used as LicenseModelViewModel.
        /// </summary>
        private LicenseModelViewModel Model() => (LicenseModelViewModel)factory.Create(HardwareType.Unknown);

        private static Window Show(Control view, object dataContext)
        {
            view.DataContext = dataContext;
            var window = new Window { Width = 800, Height = 600, Content = view };
            window.Show();
            // Without draining the queued jobs, the view's template and bindings may not exist
            // yet, and the visual-tree searches would find no controls.
            Dispatcher.UIThread.RunJobs();
            return window;
        }

        private static void Toggle(Window window, int index)
        {
            // The index counts ToggleSwitch controls in visual-tree order, so the test's indices
            // depend on the order of the switches in each view's layout.
            MessageBoxTests.Click(window, window.GetVisualDescendants().OfType<ToggleSwitch>().ElementAt(index));
        }

        [AvaloniaFact]
        public void Each_switch_view_sets_its_option()
        {
            var model = Model();

            Toggle(Show(new LicenseFirmwareOptionsView(), model.FirmwareOptions), 0);
            // The third switch of the operating-system view is expected to set Xenomai, and the
            // assertion below checks that the other three flags stay false.
            Toggle(Show(new OperatingSystemOptionsView(), model.OperatingSystemOptions), 2);
            Toggle(Show(new LicenseBusOptionsView(), model.BusOptions), 1);

            Assert.True(model.FirmwareOptions.Os);
            Assert.Equal(new[] { false, false, true, false }, new[]
            {
                model.OperatingSystemOptions.Windows, model.OperatingSystemOptions.Linux,
                model.OperatingSystemOptions.Xenomai, model.OperatingSystemOptions.LabView
            });
            Assert.Equal(new[] { false, true, false }, new[] { model.BusOptions.FlexRay, model.BusOptions.CANFD, model.BusOptions.Ethernet });
        }

        [AvaloniaFact]
        public void The_controller_view_sets_the_counts()
        {
            var model = Model();
            var window = Show(new LicenseCommunicationControllerOptionsView(), model.CommunicationControllerOptions);
            var boxes = window.GetVisualDescendants().OfType<TextBox>().ToList();

            // Checking the watermark first confirms that the third TextBox really is the CAN count
            // before typing into it.
            Assert.Equal("Number of CAN controllers", boxes[2].Watermark);
            boxes[2].Focus();
            // Selecting all makes the typed "3" replace any existing text, so the count becomes 3
            // and not the old value with a 3 added.
            boxes[2].SelectAll();
            window.KeyTextInput("3");
            Dispatcher.UIThread.RunJobs();

            Assert.Equal(3u, model.CommunicationControllerOptions.CAN);
        }

        [AvaloniaFact]
        public void A_runtime_option_gives_its_expiry_date()
        {
            var model = Model();
            var window = Show(new LicenseRuntimeOptionsView(), model.RuntimeOptions);
            Assert.Null(model.RuntimeOptions.ExpiryDateRuntimeStandard);

            Toggle(window, 0);
            // The first Grid whose DataContext is a RuntimeOptionViewModel is taken to be the
            // standard runtime row.
            var standard = window.GetVisualDescendants().OfType<Grid>().First(x => x.DataContext is RuntimeOptionViewModel);
            standard.GetVisualDescendants().OfType<DatePicker>().Single().SelectedDate = new DateTimeOffset(new DateTime(2030, 1, 15));
            standard.GetVisualDescendants().OfType<ComboBox>().Single().SelectedItem = 2;
            Dispatcher.UIThread.RunJobs();

            // A start of 15 Jan 2030 with 2 selected in the combo box gives 15 Jan 2032, so the
            // combo value is added in years.
            Assert.Equal(new DateTime(2032, 1, 15), model.RuntimeOptions.ExpiryDateRuntimeStandard);
            // The third child of the row shows the same date in the current culture's short date
            // format.
            Assert.Equal(new DateTime(2032, 1, 15).ToString("d"), ((TextBlock)standard.Children[2]).Text);
            Assert.Null(model.RuntimeOptions.ExpiryDateRuntimeExtended);

            standard.GetVisualDescendants().OfType<ComboBox>().Single().SelectedItem = -1;
            // No jobs are run after choosing -1, so this value must already be set synchronously
            // by the selection change.
            Assert.Equal(DateTimeHelper.LifeTime, model.RuntimeOptions.ExpiryDateRuntimeStandard);
        }
    }
}
