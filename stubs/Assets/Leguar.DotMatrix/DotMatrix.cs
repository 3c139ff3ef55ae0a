// Stand-in for the Leguar DotMatrix asset: the display component. It owns the display model
// (the dots) and the controller, and runs the controller's commands from Update.
using UnityEngine;

namespace Leguar.DotMatrix
{
    public class DotMatrix : MonoBehaviour
    {
        // Display size in dots.
        public int widthInDots = 32;
        public int heightInDots = 9;

        DisplayModel displayModel;
        Controller controller;

        public DisplayModel GetDisplayModel()
        {
            if (displayModel == null)
            {
                displayModel = new DisplayModel(widthInDots, heightInDots);
            }
            return displayModel;
        }

        public Controller GetController()
        {
            if (controller == null)
            {
                controller = new Controller(GetDisplayModel());
            }
            return controller;
        }

        void Update()
        {
            GetController().Run();
        }
    }
}
