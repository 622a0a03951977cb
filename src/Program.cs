/*
 * Collects hardware and Windows details through WMI queries and one registry read, turns each
 * result into rows of label-to-text pairs, and saves them as an HTML page and a JSON file. Main
 * fills the shared static Sections list in a fixed order through Add. Each hardware section comes
 * from Query, or from QueryNamespace for a WMI namespace other than the default, with a mapping
 * lambda built on Row and the formatting helpers, which turn missing values into "Not available".
 * BuildWindows11Checks and BuildHealthChecks produce Check rows that each carry a status word; the
 * Graphics check reads Sections, so it must run after the hardware sections are added. BuildHtml
 * and the JSON serializer both read Sections only after every section is in place, so both files
 * hold the same rows.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Security;
using System.Security.Principal;
using System.Text;
using System.Web.Script.Serialization;

internal static class Program
{
    /// <summary>
    /// One named group of report rows. An empty Items list is kept and rendered as "Not available
    /// on this computer." rather than being dropped.
    /// </summary>
    private sealed class Section
    {
        public string Name { get; set; }
        public List<Dictionary<string, string>> Items { get; set; }
    }

    /// <summary>
    /// Shared by every builder: insertion order is the order of sections in both output files, and
    /// BuildWindows11Checks searches it for the Graphics section.
    /// </summary>
    private static readonly List<Section> Sections = new List<Section>();

    [STAThread]
    private static void Main(string[] args)
    {
        // Array.IndexOf matches the flags exactly and case-sensitively, unlike ArgumentValue,
        // which ignores case. Leaving a flag out means "open the report" and "wait for Enter".
        bool openAfterwards = Array.IndexOf(args, "--no-open") < 0;
        bool waitForExit = Array.IndexOf(args, "--no-wait") < 0;
        // Null when the option is absent or is the last argument with no value after it.
        string customOutput = ArgumentValue(args, "--output-dir");
        Console.Title = "CalraVo PC Detector";
        Console.WriteLine("CalraVo PC Health & Compatibility Detector v1.1 beta");
        Console.WriteLine("Reading Windows hardware information locally...");
        Console.WriteLine();

        // Query swallows WMI failures and returns an empty list, so each section is still added
        // and later shows as not available.
        Add("Computer", Query("Win32_ComputerSystem", null, item => Row(
            "Manufacturer", Value(item, "Manufacturer"), "Model", Value(item, "Model"),
            "System type", Value(item, "SystemType"), "Total memory", Bytes(item["TotalPhysicalMemory"]))));

        Add("Windows", Query("Win32_OperatingSystem", null, item => Row(
            "Edition", Value(item, "Caption"), "Architecture", Value(item, "OSArchitecture"),
            "Version", Value(item, "Version"), "Build", Value(item, "BuildNumber"))));

        Add("Processor", Query("Win32_Processor", null, item => Row(
            "Name", Value(item, "Name"), "Cores", Value(item, "NumberOfCores"),
            "Threads", Value(item, "NumberOfLogicalProcessors"), "Maximum clock", Mhz(item["MaxClockSpeed"]))));

        // Resolution text is built only when the horizontal value exists, e.g. "1920 x 1080 at 60
        // Hz"; the other two parts fall back to "Not available" through Value.
        Add("Graphics", Query("Win32_VideoController", null, item =>
        {
            string resolution = "Not available";
            if (item["CurrentHorizontalResolution"] != null)
                resolution = Value(item, "CurrentHorizontalResolution") + " x " + Value(item, "CurrentVerticalResolution") + " at " + Value(item, "CurrentRefreshRate") + " Hz";
            return Row("Name", Value(item, "Name"), "Reported video memory", Bytes(item["AdapterRAM"]), "Driver version", Value(item, "DriverVersion"), "Current display", resolution, "CalraVo profile", GpuProfileUrl(Value(item, "Name")));
        }));

        Add("Memory modules", Query("Win32_PhysicalMemory", null, item => Row(
            "Manufacturer", Value(item, "Manufacturer"), "Part number", Value(item, "PartNumber"),
            "Capacity", Bytes(item["Capacity"]), "Rated speed", Rate(item["Speed"]),
            "Configured speed", Rate(item["ConfiguredClockSpeed"]))));

        Add("Motherboard", Query("Win32_BaseBoard", null, item => Row(
            "Manufacturer", Value(item, "Manufacturer"), "Model", Value(item, "Product"))));

        Add("Storage", Query("Win32_DiskDrive", null, item => Row(
            "Model", Value(item, "Model"), "Capacity", Bytes(item["Size"]),
            "Interface", Value(item, "InterfaceType"), "Media type", Value(item, "MediaType"))));

        // The WHERE clause limits rows to adapters that WMI reports as enabled.
        Add("Network adapters", Query("Win32_NetworkAdapter", "NetEnabled = True", item => Row(
            "Name", Value(item, "Name"), "Type", Value(item, "AdapterType"),
            "Reported speed", NetworkSpeed(item["Speed"]))));

        Add("Battery", Query("Win32_Battery", null, item => Row(
            "Name", Value(item, "Name"), "Charge", Percent(item["EstimatedChargeRemaining"]), "Status", BatteryStatus(item["BatteryStatus"]))));

        Add("BIOS / UEFI", Query("Win32_BIOS", null, item => Row(
            "Manufacturer", Value(item, "Manufacturer"), "Version", Value(item, "SMBIOSBIOSVersion"),
            "Release date", WmiDate(item["ReleaseDate"]))));

        // Must follow the Graphics Add above, because the Graphics check inside looks that section
        // up in Sections.
        Add("Windows 11 compatibility", BuildWindows11Checks());
        Add("PC health signals", BuildHealthChecks());
        string outputDirectory;
        // A relative --output-dir is resolved against the current working directory.
        if (string.IsNullOrEmpty(customOutput))
            outputDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "CalraVo Reports");
        else
            outputDirectory = Path.GetFullPath(customOutput);
        // Only UnauthorizedAccessException falls back to the temp folder; any other failure, or a
        // failure of the second CreateDirectory, ends the program before any file is written.
        try
        {
            Directory.CreateDirectory(outputDirectory);
        }
        catch (UnauthorizedAccessException)
        {
            outputDirectory = Path.Combine(Path.GetTempPath(), "CalraVo Reports");
            Directory.CreateDirectory(outputDirectory);
            Console.ForegroundColor = ConsoleColor.Yellow;
            Console.WriteLine("Documents was not writable, so the report will be saved temporarily.");
            Console.ResetColor();
        }
        // The stamp has one-second resolution, so two runs in the same second produce the same
        // names, and WriteAllText replaces the earlier files.
        string stamp = DateTime.Now.ToString("yyyy-MM-dd-HHmmss");
        string html = Path.Combine(outputDirectory, "CalraVo-PC-Report-" + stamp + ".html");
        string json = Path.Combine(outputDirectory, "CalraVo-PC-Report-" + stamp + ".json");

        // UTF8Encoding(false) writes UTF-8 with no byte-order mark, which matches the page's meta
        // charset.
        File.WriteAllText(html, BuildHtml(), new UTF8Encoding(false));
        var report = new Dictionary<string, object>();
        report["generated"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss zzz");
        report["detectorVersion"] = "1.1-beta";
        // The serializer writes each Section through its public Name and Items properties.
        report["sections"] = Sections;
        report["privacy"] = "Serial numbers, IP addresses, MAC addresses, usernames, and file lists are excluded.";
        File.WriteAllText(json, new JavaScriptSerializer().Serialize(report), new UTF8Encoding(false));

        Console.ForegroundColor = ConsoleColor.Green;
        Console.WriteLine("Report created successfully.");
        Console.ResetColor();
        Console.WriteLine("HTML: " + html);
        Console.WriteLine("JSON: " + json);
        Console.WriteLine();
        Console.WriteLine("No report data was uploaded.");

        if (openAfterwards)
        {
            // Hands the file path to the shell so the default handler for .html opens it; any
            // failure is ignored because the paths are already printed.
            try { Process.Start(html); } catch { }
        }
        if (waitForExit)
        {
            Console.WriteLine("Press Enter to close.");
            Console.ReadLine();
        }
    }

    private static void Add(string name, List<Dictionary<string, string>> items)
    {
        Sections.Add(new Section { Name = name, Items = items });
    }

    /// <summary>
    /// Looks only at indexes that have a following element, so a name given as the last argument
    /// returns null. For example, "--output-dir D:\r" yields "D:\r".
    /// </summary>
    private static string ArgumentValue(string[] args, string name)
    {
        for (int i = 0; i + 1 < args.Length; i++)
            if (string.Equals(args[i], name, StringComparison.OrdinalIgnoreCase))
                return args[i + 1];
        return null;
    }

    /// <summary>
    /// The optional filter is appended as written into the WQL text. Each object is disposed after
    /// mapping. If an exception occurs partway through, the rows gathered so far are returned and
    /// the rest are skipped.
    /// </summary>
    private static List<Dictionary<string, string>> Query(string className, string where, Func<ManagementObject, Dictionary<string, string>> map)
    {
        var results = new List<Dictionary<string, string>>();
        try
        {
            string query = "SELECT * FROM " + className + (string.IsNullOrEmpty(where) ? "" : " WHERE " + where);
            using (var searcher = new ManagementObjectSearcher(query))
            using (var values = searcher.Get())
                foreach (ManagementObject item in values)
                    using (item) results.Add(map(item));
        }
        catch { }
        return results;
    }

    /// <summary>
    /// Same collection and disposal rules as Query, but against the given WMI namespace and without
    /// a filter.
    /// </summary>
    private static List<Dictionary<string, string>> QueryNamespace(string scope, string className, Func<ManagementObject, Dictionary<string, string>> map)
    {
        var results = new List<Dictionary<string, string>>();
        try
        {
            using (var searcher = new ManagementObjectSearcher(scope, "SELECT * FROM " + className))
            using (var values = searcher.Get())
                foreach (ManagementObject item in values)
                    using (item) results.Add(map(item));
        }
        catch { }
        return results;
    }

    /// <summary>
    /// Produces one Check row per requirement in a fixed order: memory, architecture, storage, TPM,
    /// Secure Boot, processor and graphics.
    /// </summary>
    private static List<Dictionary<string, string>> BuildWindows11Checks()
    {
        var results = new List<Dictionary<string, string>>();
        double memory = 0;
        // Reads only the first instance. If the query fails, memory stays 0, which yields "0.0 GB"
        // and Attention.
        try { foreach (ManagementObject value in new ManagementObjectSearcher("SELECT TotalPhysicalMemory FROM Win32_ComputerSystem").Get()) { memory = Convert.ToDouble(value["TotalPhysicalMemory"]); value.Dispose(); break; } } catch { }
        // The threshold is 4 GiB, i.e. 4294967296 bytes. 8589934592 bytes gives "8.0 GB installed"
        // and Pass.
        results.Add(Check("Memory", memory >= 4.0 * 1024 * 1024 * 1024 ? "Pass" : "Attention", Bytes(memory) + " installed; Windows 11 requires at least 4 GB."));
        // Is64BitOperatingSystem reports the operating system, so a 32-bit process on 64-bit
        // Windows still passes.
        results.Add(Check("64-bit architecture", Environment.Is64BitOperatingSystem ? "Pass" : "Attention", Environment.Is64BitOperatingSystem ? "64-bit Windows environment detected." : "A 64-bit environment was not detected."));

        try
        {
            // Only drive C: is checked. If the query returns no row, the loop never runs and no
            // System storage row is added.
            foreach (ManagementObject drive in new ManagementObjectSearcher("SELECT Size, FreeSpace FROM Win32_LogicalDisk WHERE DeviceID='C:'").Get())
            {
                double size = Convert.ToDouble(drive["Size"]), free = Convert.ToDouble(drive["FreeSpace"]);
                // The threshold is 64 GiB, 68719476736 bytes. A 256 GB drive with 40 GB free gives
                // Pass with "238.4 GB total, 37.3 GB available".
                results.Add(Check("System storage", size >= 64.0 * 1024 * 1024 * 1024 ? "Pass" : "Attention", Bytes(size) + " total, " + Bytes(free) + " available; Windows 11 requires a 64 GB or larger storage device."));
                drive.Dispose();
                break;
            }
        }
        catch { results.Add(Check("System storage", "Unavailable", "Windows did not expose system-drive capacity.")); }

        bool tpmFound = false;
        try
        {
            using (var searcher = new ManagementObjectSearcher(@"root\CIMV2\Security\MicrosoftTpm", "SELECT * FROM Win32_Tpm"))
                foreach (ManagementObject tpm in searcher.Get())
                {
                    // Set before the properties are read, so any returned instance counts as found
                    // and suppresses the Unavailable row below.
                    tpmFound = true;
                    string spec = Convert.ToString(tpm["SpecVersion"]);
                    bool enabled = Convert.ToBoolean(tpm["IsEnabled_InitialValue"]);
                    // Any specification string whose first character is "2", such as one beginning
                    // "2.0", counts as version 2. Pass needs this and the enabled flag together.
                    bool v2 = spec.StartsWith("2");
                    results.Add(Check("TPM 2.0", v2 && enabled ? "Pass" : "Attention", "Specification " + Clean(spec) + "; " + (enabled ? "enabled" : "not enabled") + "."));
                    tpm.Dispose();
                    break;
                }
        }
        catch { }
        if (!tpmFound)
            results.Add(Check("TPM 2.0", "Unavailable", "No readable TPM information was returned. A TPM may be absent, disabled, or inaccessible."));

        try
        {
            // A missing key or missing value both lead to Unavailable. A value of 1 means enabled,
            // and any other number gives Attention.
            using (var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\SecureBoot\State"))
            {
                object value = key == null ? null : key.GetValue("UEFISecureBootEnabled");
                if (value == null)
                    results.Add(Check("Secure Boot", "Unavailable", "Windows did not expose a Secure Boot status. The PC may use Legacy firmware or the feature may be unavailable."));
                else
                    results.Add(Check("Secure Boot", Convert.ToInt32(value) == 1 ? "Pass" : "Attention", Convert.ToInt32(value) == 1 ? "Secure Boot is enabled." : "Secure Boot is currently disabled."));
            }
        }
        catch { results.Add(Check("Secure Boot", "Unavailable", "Secure Boot status could not be read.")); }

        // Always Review, because no processor list is checked here.
        results.Add(Check("Processor model", "Review", "The exact CPU is listed in this report. Confirm it against Microsoft's current supported-processor policy."));
        // Detected only when the Graphics section exists and returned at least one row.
        results.Add(Check("Graphics", Sections.Exists(s => s.Name == "Graphics" && s.Items.Count > 0) ? "Detected" : "Unavailable", "Graphics hardware and driver details are listed above when Windows provides them."));
        return results;
    }

    /// <summary>
    /// Produces the health rows in a fixed order: free space per volume, physical disk health,
    /// Windows support and battery capacity.
    /// </summary>
    private static List<Dictionary<string, string>> BuildHealthChecks()
    {
        var results = new List<Dictionary<string, string>>();
        // Logical volume space
        try
        {
            // DriveType=3 selects local fixed disks, giving one row per volume. If an error occurs
            // partway, earlier rows stay and an Unavailable row is appended after them.
            foreach (ManagementObject disk in new ManagementObjectSearcher("SELECT DeviceID, Size, FreeSpace FROM Win32_LogicalDisk WHERE DriveType=3").Get())
            {
                double size = Convert.ToDouble(disk["Size"]);
                double free = Convert.ToDouble(disk["FreeSpace"]);
                // A zero size gives 0 percent, and so Attention. For example, 40 GB free of 500 GB
                // is 8 percent, which is below 10 and gives Attention.
                double percent = size > 0 ? (free / size) * 100 : 0;
                results.Add(Check("Free space on " + Convert.ToString(disk["DeviceID"]), percent < 10 ? "Attention" : "Good", Bytes(free) + " available of " + Bytes(size) + " (" + percent.ToString("0") + "% free)."));
                disk.Dispose();
            }
        }
        catch { results.Add(Check("Storage space", "Unavailable", "Windows did not expose logical-drive space.")); }

        // Physical drive health
        var physical = QueryNamespace(@"root\Microsoft\Windows\Storage", "MSFT_PhysicalDisk", item =>
        {
            // A null status becomes 5, which, like any code outside 0–2, maps to Unknown.
            int code = item["HealthStatus"] == null ? 5 : Convert.ToInt32(item["HealthStatus"]);
            string status = code == 0 ? "Healthy" : code == 1 ? "Warning" : code == 2 ? "Unhealthy" : "Unknown";
            return Check("Drive health: " + Value(item, "FriendlyName"), status, "Windows physical-disk health status: " + status + ".");
        });
        // Physical disks that report health add one row each; if none report, a single Unavailable
        // row is added instead.
        if (physical.Count > 0) results.AddRange(physical); else results.Add(Check("Physical drive health", "Unavailable", "This Windows configuration did not expose physical-disk health data."));

        // Windows support state
        string windows = "Windows";
        // Keeps the placeholder "Windows" if the caption cannot be read, which leads to the Review
        // branch below.
        try { foreach (ManagementObject os in new ManagementObjectSearcher("SELECT Caption FROM Win32_OperatingSystem").Get()) { windows = Convert.ToString(os["Caption"]); os.Dispose(); break; } } catch { }
        // A case-insensitive "Windows 10" substring in the caption gives Attention; every other
        // caption gives Review.
        results.Add(Check("Windows support", windows.IndexOf("Windows 10", StringComparison.OrdinalIgnoreCase) >= 0 ? "Attention" : "Review", windows.IndexOf("Windows 10", StringComparison.OrdinalIgnoreCase) >= 0 ? "Windows 10 reached the end of standard support on October 14, 2025." : "Confirm the installed edition's current support lifecycle with Microsoft."));

        // Battery wear is available with sufficient firmware/OEM support.
        try
        {
            double design = 0, full = 0;
            // Each loop reads only the first battery. With no battery, both values stay 0 and the
            // Unavailable branch is taken.
            foreach (ManagementObject basic in new ManagementObjectSearcher(@"root\WMI", "SELECT DesignedCapacity FROM BatteryStaticData").Get()) { design = Convert.ToDouble(basic["DesignedCapacity"]); basic.Dispose(); break; }
            foreach (ManagementObject charged in new ManagementObjectSearcher(@"root\WMI", "SELECT FullChargedCapacity FROM BatteryFullChargedCapacity").Get()) { full = Convert.ToDouble(charged["FullChargedCapacity"]); charged.Dispose(); break; }
            if (design > 0 && full > 0)
            {
                // For example, a full charge of 34000 against a design capacity of 50000 is 68
                // percent, which is below 70 and gives Attention.
                double health = full / design * 100;
                results.Add(Check("Battery capacity", health < 70 ? "Attention" : "Good", "Full-charge capacity is approximately " + health.ToString("0") + "% of design capacity."));
            }
            else results.Add(Check("Battery capacity", "Unavailable", "No comparable design and full-charge capacity was returned. Desktop PCs normally have no battery."));
        }
        catch { results.Add(Check("Battery capacity", "Unavailable", "Battery capacity information was not available.")); }
        return results;
    }

    /// <summary>
    /// Every check row has the same three keys, so the HTML tables and JSON objects share one
    /// shape.
    /// </summary>
    private static Dictionary<string, string> Check(string name, string status, string details)
    {
        return Row("Check", name, "Status", status, "Details", details);
    }

    /// <summary>
    /// Reads the arguments as label/value pairs. A trailing unpaired argument is ignored, and a
    /// repeated label keeps its last value. Every value passes through Clean, so null or blank text
    /// becomes "Not available".
    /// </summary>
    private static Dictionary<string, string> Row(params string[] values)
    {
        var row = new Dictionary<string, string>();
        for (int index = 0; index + 1 < values.Length; index += 2)
            row[values[index]] = Clean(values[index + 1]);
        return row;
    }

    /// <summary>
    /// Also returns "Not available" when reading the property throws, for example when the class
    /// has no such property.
    /// </summary>
    private static string Value(ManagementObject item, string key)
    {
        try
        {
            return item[key] == null ? "Not available" : Convert.ToString(item[key]).Trim();
        }
        catch { return "Not available"; }
    }

    /// <summary>
    /// Matches the full adapter name exactly, ignoring case. Any other name, including "Not
    /// available", gets the generic hardware link.
    /// </summary>
    private static string GpuProfileUrl(string name)
    {
        var slugs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "NVIDIA GeForce RTX 4060 Laptop GPU", "nvidia-geforce-rtx-4060-laptop-gpu" },
            { "NVIDIA GeForce RTX 3060", "nvidia-geforce-rtx-3060" },
            { "NVIDIA GeForce RTX 5070", "nvidia-geforce-rtx-5070" },
            { "NVIDIA GeForce RTX 3050", "nvidia-geforce-rtx-3050" },
            { "NVIDIA GeForce RTX 5060", "nvidia-geforce-rtx-5060" },
            { "NVIDIA GeForce RTX 5060 Laptop GPU", "nvidia-geforce-rtx-5060-laptop-gpu" },
            { "NVIDIA GeForce RTX 4060 Ti", "nvidia-geforce-rtx-4060-ti" },
            { "NVIDIA GeForce RTX 5060 Ti", "nvidia-geforce-rtx-5060-ti" },
            { "NVIDIA GeForce RTX 3060 Ti", "nvidia-geforce-rtx-3060-ti" },
            { "NVIDIA GeForce RTX 3070", "nvidia-geforce-rtx-3070" },
            { "NVIDIA GeForce RTX 3060 Laptop GPU", "nvidia-geforce-rtx-3060-laptop-gpu" },
            { "NVIDIA GeForce RTX 4070", "nvidia-geforce-rtx-4070" },
            { "NVIDIA GeForce RTX 5070 Ti", "nvidia-geforce-rtx-5070-ti" },
            { "NVIDIA GeForce GTX 1660 SUPER", "nvidia-geforce-gtx-1660-super" },
            { "AMD Radeon RX 9070 XT", "amd-radeon-rx-9070-xt" }
        };
        string slug;
        return slugs.TryGetValue(name, out slug) ? "https://calravo.example/gpu/" + slug : "https://calravo.example/hardware";
    }

    /// <summary>
    /// Whitespace-only text counts as missing. Other text is returned trimmed.
    /// </summary>
    private static string Clean(string value)
    {
        return string.IsNullOrWhiteSpace(value) ? "Not available" : value.Trim();
    }

    /// <summary>
    /// The raw number is shown unscaled with a unit appended; 3200 becomes "3200 MHz".
    /// </summary>
    private static string Mhz(object value)
    {
        return value == null ? "Not available" : Convert.ToString(value) + " MHz";
    }

    private static string Rate(object value)
    {
        return value == null ? "Not available" : Convert.ToString(value) + " MT/s";
    }

    private static string Percent(object value)
    {
        return value == null ? "Not available" : Convert.ToString(value) + "%";
    }

    /// <summary>
    /// Uses binary units. 8589934592 gives "8.0 GB", 2199023255552 (2^41) gives "2.00 TB", and
    /// unparsable text gives "Not available".
    /// </summary>
    private static string Bytes(object value)
    {
        if (value == null) return "Not available";
        double number;
        if (!double.TryParse(Convert.ToString(value), out number)) return "Not available";
        if (number >= 1099511627776.0) return (number / 1099511627776.0).ToString("0.00") + " TB";
        return (number / 1073741824.0).ToString("0.0") + " GB";
    }

    /// <summary>
    /// Divides by one million, in decimal units, so 1000000000 bits per second becomes "1000 Mbps".
    /// </summary>
    private static string NetworkSpeed(object value)
    {
        if (value == null) return "Not available";
        double number;
        if (!double.TryParse(Convert.ToString(value), out number)) return "Not available";
        return (number / 1000000.0).ToString("0") + " Mbps";
    }

    /// <summary>
    /// Codes 1–3 get names. Any other code is shown raw, as in "Status code 6", and a missing code
    /// gives "Not available".
    /// </summary>
    private static string BatteryStatus(object value)
    {
        string code = value == null ? "" : Convert.ToString(value);
        if (code == "1") return "Discharging"; if (code == "2") return "Connected to AC"; if (code == "3") return "Fully charged";
        return string.IsNullOrEmpty(code) ? "Not available" : "Status code " + code;
    }

    /// <summary>
    /// Converts a WMI DMTF timestamp to a date-only string. Text that cannot be parsed gives "Not
    /// available".
    /// </summary>
    private static string WmiDate(object value)
    {
        if (value == null) return "Not available";
        try { return ManagementDateTimeConverter.ToDateTime(Convert.ToString(value)).ToString("yyyy-MM-dd"); }
        catch { return "Not available"; }
    }

    /// <summary>
    /// Replaces the XML-special characters &lt;, &gt;, &amp;, " and ' with entities. Null becomes
    /// an empty string.
    /// </summary>
    private static string H(string value)
    {
        return SecurityElement.Escape(value ?? "") ?? "";
    }

    /// <summary>
    /// Renders each section as a heading followed by one two-column table for each row dictionary,
    /// then adds the fixed privacy note and footer.
    /// </summary>
    private static string BuildHtml()
    {
        var html = new StringBuilder();
        html.Append("<!doctype html><html lang=\"en\"><head><meta charset=\"utf-8\"><meta name=\"viewport\" content=\"width=device-width,initial-scale=1\"><title>CalraVo PC Report</title>");
        html.Append("<style>body{margin:0;background:#f5f1e8;color:#17223b;font:15px/1.55 system-ui,sans-serif}main{max-width:1040px;margin:auto;padding:32px 18px 60px}header{border-bottom:3px solid #e8a317;margin-bottom:20px}h1{font-size:32px;margin:0 0 6px}h2{font-size:19px;margin:0 0 12px}section{background:#fff;border:1px solid #d7d2c7;border-radius:9px;padding:18px;margin:12px 0;overflow:auto}table{width:100%;border-collapse:collapse}th,td{text-align:left;border-bottom:1px solid #e7e2d8;padding:9px;vertical-align:top}th{color:#5c6473}.privacy{background:#eef6f3;border-color:#b9d8ce}footer{color:#5c6473;margin-top:20px}</style></head><body><main>");
        html.Append("<header><h1>CalraVo PC Health &amp; Compatibility Report</h1><p>Generated " + H(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss zzz")) + " - Detector version 1.1 beta</p></header>");
        foreach (var section in Sections)
        {
            html.Append("<section><h2>" + H(section.Name) + "</h2>");
            if (section.Items.Count == 0)
            {
                html.Append("<p>Not available on this computer.</p>");
            }
            else foreach (var item in section.Items)
            {
                html.Append("<table><tbody>");
                foreach (var pair in item)
                {
                    string displayValue = pair.Value.StartsWith("https://", StringComparison.OrdinalIgnoreCase) ? "<a href=\"" + H(pair.Value) + "\">" + H(pair.Value) + "</a>" : H(pair.Value);
                    html.Append("<tr><th>" + H(pair.Key) + "</th><td>" + displayValue + "</td></tr>");
                }
                html.Append("</tbody></table>");
            }
            html.Append("</section>");
        }
        html.Append("<section class=\"privacy\"><h2>Privacy</h2><p>Serial numbers, IP addresses, MAC addresses, usernames, and file lists are excluded. This report was generated locally and was not uploaded by the detector.</p></section>");
        html.Append("<footer>Created with CalraVo PC Specs Checker · calravo.example</footer></main></body></html>");
        return html.ToString();
    }
}
