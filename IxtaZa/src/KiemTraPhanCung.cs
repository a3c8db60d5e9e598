using System;
using System.Management;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Diagnostics;

namespace IxtaZa
{
    class KiemTraPhanCung
    {
        public static string GetSystemDriveSerial()
        {
            try
            {
                // The first two characters of the system folder path give the drive, e.g.
                // "C:\Windows\system32" yields "C:".
                string systemDrive = Environment.GetFolderPath(Environment.SpecialFolder.System).Substring(0, 2); // C:
                string partitionIndex = null;

                ManagementObjectSearcher partitionSearcher = new ManagementObjectSearcher(
                    "ASSOCIATORS OF {Win32_LogicalDisk.DeviceID='" + systemDrive + "'} WHERE AssocClass=Win32_LogicalDiskToPartition");

                foreach (ManagementObject partition in partitionSearcher.Get())
                {
                    // A DeviceID such as "Disk #0, Partition #1" becomes "0, 1" after the
                    // replaces, so the first element is the disk index "0".
                    string[] splitted = partition["DeviceID"].ToString().Replace("Disk #", "").Replace("Partition #", "").Split(',');
                    if (splitted.Length > 0)
                    {
                        partitionIndex = splitted[0].Trim(); // Disk#0, Partition#1
                        break;
                    }
                }

                // An empty result here, like any WMI failure caught below, makes the drive part of
                // the fingerprint empty rather than throwing.
                if (partitionIndex == null)
                    return "";

                ManagementObjectSearcher diskSearcher = new ManagementObjectSearcher(
                    "SELECT * FROM Win32_DiskDrive");

                foreach (ManagementObject disk in diskSearcher.Get())
                {
                    // This matches the disk whose Index equals the partition's disk number, so the
                    // serial always comes from the drive holding the system folder.
                    if (disk["Index"] != null && disk["Index"].ToString() == partitionIndex)
                    {
                        // When no serial is reported, the PNP device ID is used instead, so the
                        // value differs in kind between machines.
                        if (disk["SerialNumber"] != null)
                            return disk["SerialNumber"].ToString().Trim();
                        else
                            return disk["PNPDeviceID"].ToString().Trim();
                    }
                }
            }
            catch { }

            return "";
        }

        public static string GetCpuId()
        {
            try
            {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("select ProcessorId from Win32_Processor");
                foreach (ManagementObject obj in searcher.Get())
                {
                    // Only the first processor is read, so on multi-socket machines the ID comes
                    // from whichever one WMI lists first.
                    return obj["ProcessorId"].ToString();
                }
            }
            catch { }

            return "";
        }

        public static string GetMacAddress()
        {
            try
            {
                foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
                {
                    // Loopback and other adapters without a hardware address give an empty string
                    // and are skipped, so the first running adapter with an address wins.
                    if (nic.OperationalStatus == OperationalStatus.Up)
                    {
                        string mac = nic.GetPhysicalAddress().ToString();
                        if (!string.IsNullOrEmpty(mac))
                            return mac;
                    }
                }
            }
            catch { }

            return "";
        }

        public static string GetHardwareInfo()
        {
            string sysDriveId = GetSystemDriveSerial(); // lấy số seri ổ cứng
            string cpuId = GetCpuId();                  // lấy số seri của cpu
            string mac = GetMacAddress();               // lấy địa chỉ mac
            // Empty parts keep their separators, e.g. a missing drive serial gives
            // "|BFEBFBFF000906EA|00155D012345".
            return sysDriveId + "|" + cpuId + "|" + mac;
        }
        public static bool IsVirtualMachine()
        {
            try
            {
                using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_ComputerSystem"))
                {
                    foreach (var obj in searcher.Get())
                    {
                        var manufacturer = obj["Manufacturer"].ToString().ToLower();
                        var model = obj["Model"].ToString().ToLower();

                        // && binds tighter than ||, but the bare model check below already catches
                        // any "virtual" model, so the manufacturer pairing adds no extra matches.
                        if (manufacturer.Contains("vmware") ||
                            manufacturer.Contains("virtualbox") ||
                            manufacturer.Contains("microsoft corporation") && model.Contains("virtual") ||
                            model.Contains("virtual") ||
                            model.Contains("vmware") ||
                            model.Contains("virtualbox") ||
                            model.Contains("hyper-v"))
                        {
                            return true;
                        }
                    }
                }

                // Firmware vendor strings are checked only when the system vendor and model did
                // not already match.
                using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_BIOS"))
                {
                    foreach (var obj in searcher.Get())
                    {
                        var version = obj["Manufacturer"].ToString().ToLower();
                        if (version.Contains("vbox") || version.Contains("vmware") || version.Contains("virtual"))
                        {
                            return true;
                        }
                    }
                }
            }
            catch { }
            return false;
        }

        public static bool HasVirtualMachineProcess()
        {
            string[] vmProcessNames = new string[] { "VBoxService", "vmtoolsd", "vmsrvc", "vmwaretray", "vmwareuser", "vboxtray" };

            Process[] processes = Process.GetProcesses();
            foreach (Process p in processes)
            {
                // Reading the name can throw for a process that exited after the list was taken;
                // such processes are skipped.
                try
                {
                    foreach (var vm in vmProcessNames)
                    {
                        // Matching is case-insensitive and by substring, so any process whose name
                        // contains one of these strings counts.
                        if (p.ProcessName.ToLower().Contains(vm.ToLower()))
                            return true;
                    }
                }
                catch { }
            }
            return false;
        }

        public static bool IsVirtualMacAddress()
        {
            string[] virtualMacPrefixes = new string[]
            {
        "000569", // VMware
        "000C29", // VMware
        "001C14", // VMware
        "005056", // VMware
        "080027"  // VirtualBox
            };

            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                var mac = nic.GetPhysicalAddress().ToString();
                // Addresses shorter than six hex digits, such as empty ones, have no vendor prefix
                // to compare.
                if (mac.Length < 6) continue;
                // The first six hex digits are the vendor prefix of the address.
                var prefix = mac.Substring(0, 6).ToUpper();
                foreach (var vmMac in virtualMacPrefixes)
                {
                    if (prefix == vmMac)
                        return true;
                }
            }
            return false;
        }

        public static bool IsRunningOnVirtualMachine()
        {
            // Checks stop at the first positive, so the process and address scans run only when
            // WMI finds nothing.
            return IsVirtualMachine() || HasVirtualMachineProcess() || IsVirtualMacAddress();
        }
        public static void CamMayAo()
        {
            if (IsRunningOnVirtualMachine())
            {
                MessageBox.Show("Phần mềm không hỗ trợ chạy trên máy ảo!", "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Exit asks the message loop to close and then returns, so code after this call
                // still runs in the caller.
                Application.Exit();
            }
        }
    }
}
