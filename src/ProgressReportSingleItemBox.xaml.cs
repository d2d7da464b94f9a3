/*
 * A list entry for installer progress messages. Setting Text copies the string into txtReport, and
 * setting MessageType picks a green, yellow or red background brush from the control's resources.
 */
namespace Firebird.DDEX.Provider.Installer {
    using System;
    using System.Windows;
    using System.Windows.Controls;

    public partial class ProgressReportSingleItemBox : UserControl {
        // Properties

        public string Text {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public ResultType MessageType {
            get { return (ResultType)GetValue(MessageTypeProperty); }
            set { SetValue(MessageTypeProperty, value); }
        }


        // Construction

        public ProgressReportSingleItemBox() {
            InitializeComponent();
        }


        // Overrides

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e) {
            // This override fires for every dependency property change on the control, so only
            // these two properties are handled. It runs only on a real change, so the
            // NOT_SPECIFIED default never reaches the switch; setting NOT_SPECIFIED or another
            // unlisted value later throws.
            if (e.Property == TextProperty) {
                // Ignore message type
                txtReport.Text = e.NewValue.ToString();
            } else if (e.Property == MessageTypeProperty) {
                // Show proper theme
                switch ((ResultType)e.NewValue) {
                    case ResultType.Normal:
                        // If a key is missing or does not hold a Brush, the as cast gives null and
                        // the border is left with no background.
                        borderReport.Background = this.Resources["greenBrush"] as System.Windows.Media.Brush;
                        break;
                    case ResultType.Warning:
                        borderReport.Background = this.Resources["yellowBrush"] as System.Windows.Media.Brush;
                        break;
                    case ResultType.Error:
                        borderReport.Background = this.Resources["redBrush"] as System.Windows.Media.Brush;
                        break;
                    default:
                        throw new NotImplementedException();
                }
            }

            // The base call still runs for every property, so normal change handling continues.
            base.OnPropertyChanged(e);
        }

        // Data
        public static readonly DependencyProperty MessageTypeProperty = DependencyProperty.Register(
            "MessageType", typeof(ResultType), typeof(ProgressReportSingleItemBox), new UIPropertyMetadata(ResultType.NOT_SPECIFIED));

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            "Text", typeof(string), typeof(ProgressReportSingleItemBox), new UIPropertyMetadata(""));
    }
}
