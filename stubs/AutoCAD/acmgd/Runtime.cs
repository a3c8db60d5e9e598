// AutoCAD stand-in: Autodesk.AutoCAD.Runtime, only what the project calls.
using System;

namespace Autodesk.AutoCAD.Runtime
{
    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName) { GlobalName = globalName; }
        public string GlobalName { get; private set; }
    }

    public enum ErrorStatus
    {
        NotApplicable = 3, InvalidInput = 5, NullObjectId = 6, InvalidExtents = 17, KeyNotFound = 52,
        DuplicateRecordName = 57, NotInDatabase = 83, WasErased = 84, PointNotOnEntity = 117, InvalidFileFormat = 132, FileNotFound = 140
    }

    /// <summary>
    /// Keeps no ErrorStatus property, unlike AutoCAD's Exception, so callers cannot read the status
    /// back.
    /// </summary>
    public class Exception : System.Exception
    {
        public Exception(ErrorStatus status) : base(status.ToString()) { }
        public Exception(ErrorStatus status, string message) : base(message) { }
    }
}
