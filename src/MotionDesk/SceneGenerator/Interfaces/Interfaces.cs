using System;
using System.Runtime.InteropServices;
using torneTec.XDeskFrameLib2;

namespace torneTec.MotionDesk.SceneGenerator.Interfaces
{
    [Guid("2D8BED83-B2D3-4F88-820B-64A65413C9D8"), ComVisible(true)]
    public interface IInteropBase
    {
        //Is called after component instance has been created. 
        //All application relevant initialization has to be made in here.
        void Initialize(_Application application);

        //Is called before COM-Server is closed down.
        void Uninitialize();
    }

    [Guid("14608BAE-34D5-49DD-8854-54C67C819806"), ComVisible(true)]
    public interface IInteropMenu
    {
        ///<summary>
        ///Called, when the menu item is invoked
        /// </summary>
        void OnTest();

        /// <summary>
        ///Called every time the main menu is to be shown
        /// </summary>
        bool OnUpdateTest();      
    }

}
