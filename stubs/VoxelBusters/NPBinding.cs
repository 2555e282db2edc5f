// Stand-in for Voxel Busters Native Plugins' NPBinding (the phone's dialogs, share sheet and review
// prompt): dialogs print, a dialog with several buttons waits for the host's answer.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
    /// <summary>Entry point to the device services.</summary>
    public static class NPBinding
    {
        public static NativeUI UI { get; private set; } = new NativeUI();
        public static Sharing Sharing { get; private set; } = new Sharing();
        public static Utility Utility { get; private set; } = new Utility();
        public static NotificationService NotificationService { get; private set; } = new NotificationService();
        public static Billing Billing { get; private set; } = new Billing();

        /// <summary>Fresh phone for the host and tests: no open dialog, notifications, paid products or listeners of a past launch.</summary>
        public static void ResetState()
        {
            Billing.ClearEvents();
            NotificationService.ClearEvents();
            UI = new NativeUI();
            NotificationService = new NotificationService();
            Billing = new Billing();
        }
    }

    /// <summary>Called with the label of the button the user pressed.</summary>
    public delegate void AlertDialogCompletion(string _buttonPressed);

    /// <summary>Native alert dialogs.</summary>
    public class NativeUI
    {
        /// <summary>A dialog waiting for the user to press one of its buttons.</summary>
        public class Dialog
        {
            public AlertDialogCompletion Callback;
        }

        /// <summary>The dialog waiting for an answer, or null.</summary>
        public Dialog OpenDialog { get; private set; }

        public bool IsDialogOpen => OpenDialog != null;

        public void ShowAlertDialogWithSingleButton(string _title, string _message, string _button, AlertDialogCompletion _onCompletion = null)
        {
            Debug.Log("Alert: " + _title + " | " + _message);
            if (_onCompletion != null)
                _onCompletion(_button);
        }

        public void ShowAlertDialogWithMultipleButtons(string _title, string _message, string[] _buttons, AlertDialogCompletion _onCompletion)
        {
            Debug.Log("Alert: " + _title + " | " + _message);
            Debug.Log("Buttons: " + string.Join(", ", _buttons));
            OpenDialog = new Dialog { Callback = _onCompletion };
        }

        /// <summary>The host presses a button of the open dialog: it closes and calls back with the label.</summary>
        public void Answer(string label)
        {
            Dialog dialog = OpenDialog;
            if (dialog == null)
                return;
            OpenDialog = null;
            if (dialog.Callback != null)
                dialog.Callback(label);
        }

        /// <summary>Popovers anchor on tablets only; a phone has nothing to place.</summary>
        public void SetPopoverPointAtLastTouchPosition()
        {
        }
    }

    public enum eShareResult
    {
        CLOSED,
        CANCELLED
    }

    /// <summary>Called when the share sheet is dismissed.</summary>
    public delegate void SharingCompletion(eShareResult _result);

    /// <summary>The share sheet's content.</summary>
    public class ShareSheet
    {
        public string Text { get; set; }
        public string URL { get; set; }
    }

    /// <summary>The native share sheet.</summary>
    public class Sharing
    {
        public void ShowView(ShareSheet _shareView, SharingCompletion _onCompletion)
        {
            Debug.Log("Share: " + _shareView.Text + " | " + _shareView.URL);
            if (_onCompletion != null)
                _onCompletion(eShareResult.CLOSED);
        }
    }

    /// <summary>Device utilities.</summary>
    public class Utility
    {
        public RateMyApp RateMyApp { get; } = new RateMyApp();
    }

    /// <summary>The store's review prompt.</summary>
    public class RateMyApp
    {
        public void AskForReviewNow()
        {
            Debug.Log("Review: " + Application.productName);
        }
    }
}

namespace VoxelBusters.NativePlugins.UI
{
}
