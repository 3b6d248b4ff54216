#!/bin/sh
# Stand-in for the Windows state that ClockMark's Options dialog expects and Mono starts without:
# the Run keys under HKEY_CURRENT_USER and HKEY_LOCAL_MACHINE (empty, as Windows has them), and
# the Desktop and Quick Launch folders. Uses Mono's own registry and folder names.
exec csharp >/dev/null -e '
Microsoft.Win32.Registry.CurrentUser.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run").Close();
Microsoft.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run").Close();
System.IO.Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
System.IO.Directory.CreateDirectory(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Microsoft", "Internet Explorer", "Quick Launch"));'
