// AutoCAD stand-in: namespaces of the real API that the project imports but takes nothing from; each needs one type to exist.
namespace Autodesk.AutoCAD.Windows { public static class Visuals { } }
namespace Autodesk.AutoCAD.Internal { public static class Utils { } }
namespace Autodesk.AutoCAD.Internal.Reactors { public static class ReactorManager { } }
namespace Autodesk.AutoCAD.GraphicsInterface { public abstract class WorldDraw { } }
