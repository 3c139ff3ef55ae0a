// Stand-in for the EasyMessageBox asset (XenStudio): a modal message box. Show logs the message
// and its numbered buttons and keeps the box open; the host presses a button with Press(n),
// which closes the newest box and runs that button's callback. Declared in the global namespace
// because some scripts use it without `using XenStudio.UI` (the others see it from there too).
using System;
using System.Collections.Generic;
using System.Text;
using XenStudio.UI;

public static class EasyMessageBox
{
    public class Box
    {
        public string Title;
        public string Message;
        // One entry per button slot (1..3); a null label means the slot has no button.
        public readonly string[] Labels = new string[3];
        public readonly Action[] Callbacks = new Action[3];

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrEmpty(Title))
            {
                sb.Append(Title).Append(": ");
            }
            sb.Append(Message);
            for (int i = 0; i < Labels.Length; i++)
            {
                if (Labels[i] != null)
                {
                    sb.Append(" | ").Append(i + 1).Append(": ").Append(Labels[i]);
                }
            }
            return sb.ToString();
        }
    }

    // The boxes on screen, oldest first.
    public static readonly List<Box> Open = new List<Box>();

    // Positional slots as the scripts pass them: message, title, two unused options, a bool
    // option, an unused option, then per button a label, a callback and an unused option
    // (buttons 1-3), then appearance options.
    public static void Show(
        string message,
        string title = null,
        object icon = null,
        object titleIcon = null,
        bool showCloseButton = false,
        object closeCallback = null,
        string button1Text = null,
        Action button1Callback = null,
        object button1Option = null,
        string button2Text = null,
        Action button2Callback = null,
        object button2Option = null,
        string button3Text = null,
        Action button3Callback = null,
        object button3Option = null,
        object backgroundOption = null,
        bool modalBackgroundClosesBox = false,
        object option18 = null,
        object option19 = null,
        object option20 = null,
        Buttons defaultButton = Buttons.Button1,
        InAnimationTypes inAnimation = InAnimationTypes.Popup,
        object inAnimationDuration = null,
        object inAnimationOption = null,
        OutAnimationTypes outAnimation = OutAnimationTypes.None,
        object outAnimationDuration = null,
        MessageLayout layout = MessageLayout.Horizontal,
        MultipleCallBehaviours multipleCallBehaviour = MultipleCallBehaviours.ShowNewInstance,
        DragTypes dragType = DragTypes.TitleOnly,
        int id = 0)
    {
        Box box = new Box();
        box.Title = title;
        box.Message = message;
        box.Labels[0] = button1Text;
        box.Callbacks[0] = button1Callback;
        box.Labels[1] = button2Text;
        box.Callbacks[1] = button2Callback;
        box.Labels[2] = button3Text;
        box.Callbacks[2] = button3Callback;
        if (button1Text == null && button2Text == null && button3Text == null)
        {
            // A box without buttons still gets one to close it.
            box.Labels[0] = "OK";
        }

        if (multipleCallBehaviour == MultipleCallBehaviours.IgnoreNewCalls && Open.Count > 0)
        {
            return;
        }
        if (multipleCallBehaviour == MultipleCallBehaviours.ReplaceOldInstance && Open.Count > 0)
        {
            Open.RemoveAt(Open.Count - 1);
        }
        Open.Add(box);
        UnityEngine.Debug.Log("[EasyMessageBox] " + box);
    }

    // Presses button n (1-based) of the newest open box: closes it and runs the callback.
    public static string Press(int n)
    {
        if (Open.Count == 0)
        {
            return "no message box is open";
        }
        Box box = Open[Open.Count - 1];
        if (n < 1 || n > box.Labels.Length || box.Labels[n - 1] == null)
        {
            return "the message box has no button " + n + ": " + box;
        }
        Open.RemoveAt(Open.Count - 1);
        string label = box.Labels[n - 1];
        Action callback = box.Callbacks[n - 1];
        if (callback == null)
        {
            return "pressed " + n + " (" + label + "): box closed";
        }
        try
        {
            callback();
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError("Exception: " + e.GetType().Name + ": " + e.Message);
            return "pressed " + n + " (" + label + "): box closed, callback threw " + e.GetType().Name + ": " + e.Message;
        }
        return "pressed " + n + " (" + label + "): box closed, callback ran";
    }
}
