// AutoCAD stand-in: Autodesk.AutoCAD.EditorInput.Editor. Messages go to the host's output; prompts read the host's input.
using Autodesk.AutoCAD.ApplicationServices;

namespace Autodesk.AutoCAD.EditorInput
{
    public class Editor
    {
        internal Editor(Document document) { Document = document; }
        public Document Document { get; private set; }

        public void WriteMessage(string message, params object[] parameter)
        {
            System.Console.Out.Write(parameter == null || parameter.Length == 0 ? message : string.Format(message, parameter));
        }
    }
}
