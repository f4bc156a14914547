using Avalonia;
using Avalonia.Media.Imaging;
using ReactiveUI.SourceGenerators;
using ReactiveUI;
using System;
using System.Reactive;
using Avalonia.Platform;
using System.Diagnostics;

namespace SYRAVEX.Avalonia.ViewModels
{
    public partial class AboutViewModel : ViewModelBase
    {
        public AboutViewModel(string applicationName, string applicationVersion, string licenseTextAsMarkdown, string copyrightText)
        {
            ApplicationName = applicationName;
            ApplicationVersion = applicationVersion;
            LicenseTextAsMarkdown = licenseTextAsMarkdown;
            CopyrightText = copyrightText;
            CompanyAddress = "Sample Devices Ltd\n" +
                             "Main Street 1\n" +
                             "12345 Exampletown";
            CompanyUrl = "https://www.company.example";
            InfoPhone = "+00 (0)000 0000 0001";
            InfoEmail = "sales@company.example";
            SupportPhone = "+00 (0)000 0000-0002";
            SupportEmail = "support@company.example";
            // Does nothing for a null parameter. The untrimmed parameter is passed on, although
            // the trimmed text decides the branch.
            VisitLink = ReactiveCommand.Create<string, Unit>(parameter =>
            {
                if (parameter != null)
                {
                    if (parameter.Trim().StartsWith("http", StringComparison.CurrentCultureIgnoreCase))
                    {
                        // UseShellExecute lets the operating system open the target with its
                        // default handler.
                        Process.Start(new ProcessStartInfo(parameter)
                        {
                            UseShellExecute = true
                        });
                    }
                    else
                    {
                        Process.Start(new ProcessStartInfo($"mailto:{parameter}")
                        {
                            UseShellExecute = true
                        });
                    }
                }

                // The command's output type is Unit, so it returns the single Unit value.
                return Unit.Default;
            });
            // Without the logo asset CompanyLogo stays null and the view has to cope with a missing
            // logo.
            var companyLogoUri = new Uri("avares://SYRAVEX.Avalonia/assets/starLogo.png");
            if (AssetLoader.Exists(companyLogoUri))
            {
                // The stream is disposed once decoding finishes.
                using var companyLogoStream = AssetLoader.Open(companyLogoUri);
                // Decodes the image scaled to a height of 55 pixels.
                CompanyLogo = Bitmap.DecodeToHeight(companyLogoStream, 55);
            }

            CloseButtonVisible = true;
        }

        public ReactiveCommand<string, Unit> VisitLink { get; }

        [Reactive]
        public partial ReactiveCommand<Unit, Unit>? Close { get; set; }

        [Reactive]
        public partial string? SupportEmail { get; set; }

        [Reactive]
        public partial string? SupportPhone { get; set; }

        public string? InfoEmail { get; set; }

        [Reactive]
        public partial string? InfoPhone { get; set; }

        [Reactive]
        public partial string? CompanyUrl { get; set; }

        [Reactive]
        public partial string? ApplicationName { get; set; }

        [Reactive]
        public partial string? ApplicationVersion { get; set; }

        [Reactive]
        public partial string? LicenseTextAsMarkdown { get; set; }

        [Reactive]
        public partial string? CopyrightText { get; set; }

        [Reactive]
        public partial string? CompanyAddress { get; set; }

        [Reactive]
        public partial Bitmap? CompanyLogo { get; set; }

        /// <summary>
        /// The constructor never sets this, so it stays null unless assigned elsewhere.
        /// </summary>
        [Reactive]
        public partial Bitmap? ApplicationIcon { get; set; }

        public bool CloseButtonVisible { get; set; }
    }
}
