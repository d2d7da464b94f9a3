/*
 * A Grid that carries, as a dependency property, the wizard step it belongs to, so the main window
 * can show the panels whose step matches the current one and collapse the rest.
 */
namespace Firebird.DDEX.Provider.Installer {
    using System.Windows;
    using System.Windows.Controls;

    public class ExecutionStepGrid : Grid {
        // Properties

        public ExecutionStep CurrentExecutionStep {
            // Returns Introduction when the markup sets no value.
            get { return (ExecutionStep)GetValue(CurrentExecutionStepProperty); }
            set { SetValue(CurrentExecutionStepProperty, value); }
        }


        // Data

        public static readonly DependencyProperty CurrentExecutionStepProperty =
            DependencyProperty.Register("CurrentExecutionStep", typeof(ExecutionStep), typeof(ExecutionStepGrid),
                new UIPropertyMetadata(ExecutionStep.Introduction));
    }
}
