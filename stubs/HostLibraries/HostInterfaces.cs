// Stand-ins for the host application's type libraries: its application interface, its 3D view
// (a renderer, not rebuilt here: an empty object) and the scene generator service interface.
using System.Runtime.InteropServices;

namespace torneTec.XDeskFrameLib2
{
    public interface _Application
    {
    }
}

namespace torneTec.Visualization3DLib
{
    [Guid("84F39763-91E2-46F7-8D02-9410066891D7")]
    public class Visualization_SceneGenerator
    {
    }
}

namespace torneTec.MotionDeskDefinitionsLib
{
    [Guid("5C0D3E61-7A49-4B8E-9F2A-3E8D1B6C4A70")]
    public interface ISceneGenerator
    {
        void CreateScene(string roadNetworkFile);
    }
}
