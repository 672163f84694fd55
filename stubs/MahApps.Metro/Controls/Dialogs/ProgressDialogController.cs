// Stand-in for MahApps.Metro (no NuGet version is served here): a progress dialog with a message, a bar and Cancel.
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace MahApps.Metro.Controls.Dialogs
{
    /// <summary>
    /// Drives the progress dialog; its members may be called from any thread
    /// </summary>
    public class ProgressDialogController
    {
        private readonly MetroWindow window;
        private readonly TextBlock message = new TextBlock { Margin = new Thickness(10) };
        private readonly ProgressBar progress = new ProgressBar { Width = 360, Height = 16, Margin = new Thickness(10) };
        private readonly Button cancel = new Button { Content = "Cancel", Width = 100, Margin = new Thickness(10), HorizontalAlignment = HorizontalAlignment.Right };

        internal ProgressDialogController(MetroWindow window, string title, string message, bool isCancelable)
        {
            this.window = window;
            this.message.Text = message;
            this.cancel.Visibility = isCancelable ? Visibility.Visible : Visibility.Collapsed;
            this.cancel.Click += (sender, args) =>
            {
                this.IsCanceled = true;
                this.cancel.IsEnabled = false;
            };
            StackPanel panel = new StackPanel();
            panel.Children.Add(this.message);
            panel.Children.Add(this.progress);
            panel.Children.Add(this.cancel);
            this.Dialog = new CustomDialog { Title = title, Content = panel };
        }

        public event EventHandler Closed;

        internal CustomDialog Dialog { get; }

        public bool IsCanceled { get; private set; }

        /// <summary>
        /// This stub has only a setter for Minimum and Maximum, while MahApps can also read them
        /// back.
        /// </summary>
        public double Minimum
        {
            set { this.Invoke(() => this.progress.Minimum = value); }
        }

        public double Maximum
        {
            set { this.Invoke(() => this.progress.Maximum = value); }
        }

        public void SetIndeterminate()
        {
            this.Invoke(() => this.progress.IsIndeterminate = true);
        }

        public void SetProgress(double value)
        {
            this.Invoke(() =>
            {
                this.progress.IsIndeterminate = false;
                this.progress.Value = value;
            });
        }

        public void SetMessage(string message)
        {
            this.Invoke(() => this.message.Text = message);
        }

        public void SetCancelable(bool value)
        {
            this.Invoke(() => this.cancel.Visibility = value ? Visibility.Visible : Visibility.Collapsed);
        }

        /// <summary>
        /// The returned task is already complete, while MahApps hides the dialog asynchronously and
        /// completes the task once it has closed.
        /// </summary>
        public Task CloseAsync()
        {
            this.Invoke(() =>
            {
                DialogManager.HideMetroDialogAsync(this.window, this.Dialog);
                this.Closed?.Invoke(this, EventArgs.Empty);
            });
            return Task.CompletedTask;
        }

        private void Invoke(Action action)
        {
            this.Dialog.Dispatcher.Invoke(action);
        }
    }
}
