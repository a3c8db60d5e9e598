using System;
using System.IO;
using System.Reflection;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;
using IxtaZa;
using IxtaZa.Contracts;

namespace IxtaZa
{
    public class Loader : IExtensionApplication
    {
        // Biến static để giữ instance của ứng dụng, đảm bảo chỉ tải 1 lần
		static INorraliaApp _app;        
        static string dll_loaded;
        #region Autocad API
        public void Initialize()
        { 
        	LoadApiCad();
        }

        public void Terminate()
        {
            // do nothing
        }
        [CommandMethod("hk")]
        public void CmdHK()
        {
        	// trường hợp lỗi Autocad
        	if (_app == null)
        	{
            	// Retries the load only; the user has to run the command again to start the app.
            	LoadApiCad();
            	return;
            }
            
            // Re-read on every call so that edits to active.txt are noticed without a reload.
            string dllDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			string acVersion = Autodesk.AutoCAD.ApplicationServices.Application.Version.ToString();
			string dll_name = GetFileNameDLL(acVersion, dllDir);
			if(dll_name == null) return;            
            // nếu DLL được active trùng biến lưu trong autocad thì chạy bt
            // nếu không yêu cầu restart lại autocad 
            if( dll_name != dll_loaded)
            {
            	Autodesk.AutoCAD.ApplicationServices.Application.ShowAlertDialog("Đã update xong vui lòng khởi động lại Autocad");
				 return;	            	
            }
			_app.Run();
        }
        #endregion
        private void LoadApiCad()
        {
            try
            {
// Xác định version DLL để load
// input là version của Autodesk.AutoCAD.ApplicationServices.Application
// trả về DLL cần load
				string dllDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
				string acVersion = Autodesk.AutoCAD.ApplicationServices.Application.Version.ToString();
				string dll_name = GetFileNameDLL(acVersion, dllDir);
				if(dll_name == null) return;
// Kiểm tra file tồn tại
				dll_loaded = dll_name; // lưu thông tin dll cần load					
                string fullPath = Path.Combine(dllDir, dll_name);
                if (!File.Exists(fullPath))
                    return;
// Load DLL
                Assembly asm =
                    Assembly.LoadFrom(fullPath);

                foreach (Type t in asm.GetTypes())
                {
                    // Takes the first concrete type that implements INorraliaApp. Activator needs it
                    // to have a public parameterless constructor.
                    if (typeof(INorraliaApp)
                        .IsAssignableFrom(t)
                        && !t.IsInterface
                        && !t.IsAbstract)
                    {
                        _app =
                            (INorraliaApp)Activator
                                .CreateInstance(t);
                        break;
                    }
                }				
            }
            catch (System.Exception ex)
            {
                Autodesk.AutoCAD.ApplicationServices.Application.ShowAlertDialog(ex.ToString());
            }            
        }
        
// hàm trả về DLL cần load
        private string GetFileNameDLL(string version , string dir)
        {
				string[] parts = version.Split('.');
				string major = parts[0];              // 24
				string major_minor = parts[0] + "." + parts[1];    // 24.2				
				string file = Path.Combine( dir, "active.txt");
				if (!File.Exists(file)) return null;
					string[] lines = File.ReadAllLines(file);
	
	
					// Lines are read in file order and the first match wins. Both keys are tested
					// on each line, so a bare "24" line placed above a "24.2" line takes priority
					// over it.
					foreach (string raw in lines)
					{
						if (raw == null)
						{
							continue;
						}
						string line = raw.Trim();
						if (line.Length == 0)
						{
							continue;
						}
						if (line.StartsWith("#"))
						{
							continue;
						}
						// A value that itself contains '=' splits into more than two parts, so the
						// whole line is skipped.
						string[] kv = line.Split('=');
						if (kv.Length != 2)
						{
							continue;
						}
						string key   = kv[0].Trim();
						string value = kv[1].Trim();	
				        // Autocad 2025
				        if( key ==  major_minor) return value ; 
				        // Autocad 2024
				        if( key == major ) return value; 
					} return null;
        }	
    }
}
