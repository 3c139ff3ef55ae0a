// Stand-in for the EasyMessageBox asset (XenStudio.UI): the option enums of EasyMessageBox.Show.
namespace XenStudio.UI
{
    public enum Buttons { Button1, Button2, Button3 }

    public enum InAnimationTypes { None, Popup, Fade, SlideFromTop, SlideFromBottom }

    public enum OutAnimationTypes { None, Popup, Fade, SlideToTop, SlideToBottom }

    public enum MessageLayout { Horizontal, Vertical }

    public enum MultipleCallBehaviours { ShowNewInstance, IgnoreNewCalls, ReplaceOldInstance }

    public enum DragTypes { None, TitleOnly, Everywhere }
}
