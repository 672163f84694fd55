/*
 * Shows a MahApps progress dialog over a window and lets caller code drive it. ShowDialog opens
 * the dialog, then passes the delegate given to the constructor a set of handles bound to the
 * dialog's controller. It then waits until the dialog closes and returns true.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using JalvazaMvvm2.View.Trigger.Dialog;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;

namespace FileUpdateChecker.View.Trigger
{
    public class MetroProgressDialog : IDialog
    {
        /// <summary>
        /// A progress dialog has no selectable items, so this IDialog member always throws.
        /// </summary>
        public List<T> GetSelectItems<T>()
        {
            throw new NotSupportedException();
        }
        private readonly string _title;
        private readonly bool _cancel;
        private readonly SetState _updateStatus;
        private ProgressDialogController _controller;
        /// <summary>
        /// ShowCancel decides whether the dialog opens with a cancel button, and UpdateState is
        /// invoked only from ShowDialog.
        /// </summary>
        public MetroProgressDialog(string Title, bool ShowCancel, SetState UpdateState)
        {
            _title = Title;
            _updateStatus = UpdateState;
            _cancel = ShowCancel;
            _controller = null;
        }

        public delegate void SetValue(double Value);
        public delegate void SetMessage(string Value);
        public delegate bool GetCancelStatus();
        public delegate Task SetClose();
        /// <summary>
        /// The callback gets handles to set the range, progress, message and cancel-button
        /// visibility, plus handles to close the dialog and to read whether the user cancelled.
        /// </summary>
        public delegate void SetState(SetValue MinValue, SetValue MaxValue, SetValue CurrentValue, SetMessage MessageValue, SetClose Close, GetCancelStatus GetCancel,SetVisibleCancelButton VisibleCancelButton);
        public delegate void SetVisibleCancelButton(bool IsVisible);

        public async Task<bool> ShowDialog(System.Windows.Window form)
        {
            MetroDialogSettings settings =
                new MetroDialogSettings { AnimateHide = true, AnimateShow = false };
            _controller = await DialogManager.ShowProgressAsync(form as MetroWindow, _title, string.Empty, _cancel, settings);
            _controller.Maximum = 100;
            _controller.Minimum = 0;
            _controller.SetIndeterminate();
            bool IsEnded = false;
            SetValue progress = _controller.SetProgress;
            SetMessage message = _controller.SetMessage;
            SetClose close = _controller.CloseAsync;
            SetVisibleCancelButton VisibleCancel = _controller.SetCancelable;
            // Minimum and Maximum are properties rather than methods, so they are wrapped in
            // lambdas to fit SetValue.
            _updateStatus(new SetValue(v => { _controller.Minimum = v; }),
                new SetValue(v => { _controller.Maximum = v; }),
                progress,
                message,
                close,
                () => { return _controller.IsCanceled; }
            , VisibleCancel);
            // The Closed handler sets IsEnded. The loop checks it every 100 ms, so the returned
            // task finishes up to about 100 ms after the dialog closes.
            _controller.Closed += (sender, e) => { IsEnded = true; };
            while (IsEnded == false)
            {
                await Task.Delay(100);
            }
            return true;
        }
    }
}
