/*
 * Finds a running AutoCAD application through COM, waits until it has an active document, picks a
 * loader DLL from this executable's folder by AutoCAD's major version, and sends a NETLOAD command
 * into that document. Control runs from Main into LoadAddin, which calls GetAutoCADInstance, then
 * GetCadGroupDllName, then BringToFront once the command is sent. Every AutoCAD member is reached
 * by late binding (InvokeMember or dynamic), so no AutoCAD type library is referenced. Each stage
 * that fails shows a message box and returns.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using System.Windows.Forms;

namespace LoadAddinToAcad
{
    class Program
    {
        [DllImport("ole32.dll")]
        private static extern int GetRunningObjectTable(int reserved, out IRunningObjectTable prot);

        [DllImport("ole32.dll")]
        private static extern int CreateBindCtx(int reserved, out IBindCtx ppbc);

        [DllImport("user32.dll")]
        private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

        [DllImport("kernel32.dll")]
        private static extern uint GetCurrentThreadId();

        [DllImport("user32.dll")]
        private static extern bool AttachThreadInput(uint idAttach, uint idAttachTo, bool fAttach);

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// COM interop and the message boxes both run on this single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            LoadAddin();
        }

        static void LoadAddin()
        {
            object acadApp = GetAutoCADInstance();

            if (acadApp == null)
            {
                MessageBox.Show(
                    "Không tìm thấy AutoCAD đang chạy (hoặc khác quyền Admin)! \nVui lòng mở Autocad trước rồi mới mở IxtaZa",
                    "Khởi động phần mềm phân lớp IxtaZa",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation
                    );
                return;
            }

            object activeDoc = null;
            // Retries up to 20 times with a 200 ms pause, about 4 seconds in all, swallowing
            // exceptions AutoCAD throws while it is busy or has no document.
            for (int i = 0; i < 20; i++)
            {
                try
                {
                    activeDoc = acadApp.GetType().InvokeMember("ActiveDocument", BindingFlags.GetProperty, null, acadApp, null);
                    if (activeDoc != null) break;
                }
                catch { }
                Thread.Sleep(200);
            }

            if (activeDoc == null)
            {
                MessageBox.Show(
                    "AutoCAD đang mở nhưng chưa sẵn sàng (chưa có bản vẽ nào)! \nVui lòng mở bản vẽ trước",
                    "Lỗi"
                    );
                return;
            }

            string currentLocation = Assembly.GetExecutingAssembly().Location;
            string currentDir = Path.GetDirectoryName(currentLocation);
            // Null here means the version could not be read or parsed, or its major number is
            // below 17.
            string dllFileName = GetCadGroupDllName(acadApp);

            if (dllFileName == null)
            {
                MessageBox.Show("Không xác định được phiên bản AutoCAD!", "Lỗi");
                return;
            }

            string dllPath = Path.Combine(currentDir, dllFileName);
            // AutoLISP treats backslash as an escape inside strings, so forward slashes are used.
            string netLoadPath = dllPath.Replace("\\", "/");

            // The trailing space acts as Enter to submit the expression. For example,
            // C:\Tools\Loader.NET48.dll becomes (command "NETLOAD" "C:/Tools/Loader.NET48.dll")
            // followed by a space.
            string command = $"(command \"NETLOAD\" \"{netLoadPath}\") ";

            try
            {
                // The success message below only means SendCommand did not throw; it does not
                // confirm the DLL loaded.
                activeDoc.GetType().InvokeMember("SendCommand", BindingFlags.InvokeMethod, null, activeDoc, new object[] { command });
                BringToFront(acadApp);

                MessageBox.Show(
                    "Đã load phần mềm phân lớp IxtaZa vào Autocad thành công.\n\nGõ lệnh \"hk\" trong Autocad để sử dụng phần mềm phân lớp IxtaZa",
                    "Đã mở IxtaZa",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk,
                    MessageBoxDefaultButton.Button1,
                    MessageBoxOptions.ServiceNotification
                    );
            }
            catch (Exception ex)
            {
                MessageBox.Show("Lỗi khi gửi lệnh vào AutoCAD: " + ex.Message);
            }
        }

        /// <summary>
        /// Tries the listed ProgIDs in order, ending with the generic one. GetActiveObject throws
        /// when no such object is running, so the catch moves on. The Running Object Table scan is
        /// the last resort.
        /// </summary>
        static object GetAutoCADInstance()
        {
            string[] progIds = { "AutoCAD.Application.24", "AutoCAD.Application.24.1", "AutoCAD.Application.23", "AutoCAD.Application" };
            foreach (string progId in progIds)
            {
                try { return Marshal.GetActiveObject(progId); }
                catch { continue; }
            }
            return GetRunningAutoCAD_Manual();
        }

        /// <summary>
        /// Returns the first visible candidate that has at least one document. Otherwise it returns
        /// the last visible candidate seen, or null if none was found.
        /// </summary>
        static object GetRunningAutoCAD_Manual()
        {
            IRunningObjectTable rot;
            if (GetRunningObjectTable(0, out rot) != 0) return null;

            IEnumMoniker enumMoniker;
            rot.EnumRunning(out enumMoniker);

            IMoniker[] monikers = new IMoniker[1];
            IntPtr pFetched = IntPtr.Zero;
            object result = null;

            // Next returns 0 only while it fetched a moniker; a null fetched-count pointer is
            // allowed because exactly one is requested.
            while (enumMoniker.Next(1, monikers, pFetched) == 0)
            {
                try
                {
                    IBindCtx ctx;
                    CreateBindCtx(0, out ctx);

                    string name;
                    monikers[0].GetDisplayName(ctx, null, out name);

                    // Upper-casing makes the filter below case-insensitive.
                    string upperName = name.ToUpperInvariant();

                    // QUAN TRỌNG: Chỉ chấp nhận AutoCAD, bỏ qua Unity, svchost, hoặc web:cookie
                    if (!upperName.Contains("AUTOCAD") && !upperName.Contains("ACAD.EXE") && !upperName.Contains("!{D2114944"))
                    {
                        continue;
                    }

                    object comObj;
                    rot.GetObject(monikers[0], out comObj);
                    if (comObj == null) continue;

                    dynamic acad = comObj;

                    // Kiểm tra xem có phải đang nắm giữ đối tượng Application AutoCAD thực sự hay không
                    bool isVisible;
                    // Objects with no Visible property throw and are skipped, as are hidden
                    // instances.
                    try { isVisible = (bool)acad.Visible; } catch { continue; }
                    if (!isVisible) continue;

                    try
                    {

                        // If Documents throws or is empty, the object still falls through as a
                        // fallback result.
                        if (acad.Documents != null && acad.Documents.Count > 0)
                            return comObj;
                    }
                    catch { }

                    result = comObj;
                }
                catch { }
            }
            return result;
        }

        static string GetCadGroupDllName(object acadApp)
        {
            try
            {
                string version = (string)acadApp.GetType().InvokeMember("Version", BindingFlags.GetProperty, null, acadApp, null);
                // For example, "24.1" splits to "24", which parses to 24 and selects the NET48
                // loader. A parse failure is caught and yields null.
                string majorStr = version.Split('.')[0];
                int major = int.Parse(majorStr);

                // Majors 17 and 18 map to the NET35 loader, and 19 and above to NET48. Anything
                // below 17 falls through to null.
                if (major == 17 || major == 18) return "Loader.NET35.dll";
                if (major >= 19) return "Loader.NET48.dll";
            }
            catch { }
            return null;
        }

        static void BringToFront(object acadApp)
        {
            try
            {
                // If HWND is missing or the cast fails, the catch skips bringing the window
                // forward.
                IntPtr hwnd = (IntPtr)acadApp.GetType().InvokeMember("HWND", BindingFlags.GetProperty, null, acadApp, null);

                if (hwnd != IntPtr.Zero)
                {
                    uint dummy;
                    uint targetThreadId = GetWindowThreadProcessId(hwnd, out dummy);
                    uint currentThreadId = GetCurrentThreadId();

                    // Attaching this thread's input to AutoCAD's window thread keeps Windows from
                    // refusing the foreground switch. The threads are detached right afterwards.
                    AttachThreadInput(currentThreadId, targetThreadId, true);
                    SetForegroundWindow(hwnd);
                    AttachThreadInput(currentThreadId, targetThreadId, false);
                }
            }
            catch { }
        }
    }
}
