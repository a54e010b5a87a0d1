// Writes registry values through the runtime's own registry (under Mono: files below
// ~/.mono/registry for HKEY_CURRENT_USER, /etc/mono/registry or $MONO_REGISTRY_PATH for
// HKEY_LOCAL_MACHINE).
// Usage: WriteSettings.exe HIVE KEY NAME VALUE [HIVE KEY NAME VALUE ...]
//   HIVE is HKLM or HKCU; KEY is the key path below the hive; VALUE is stored as a string.
using System;
using Microsoft.Win32;

class WriteSettings
{
	static int Main(string[] args)
	{
		if (args.Length == 0 || args.Length % 4 != 0)
		{
			Console.Error.WriteLine("usage: WriteSettings.exe HIVE KEY NAME VALUE [HIVE KEY NAME VALUE ...]");
			return 2;
		}
		for (int i = 0; i < args.Length; i += 4)
		{
			RegistryKey hive = args[i] == "HKCU" ? Registry.CurrentUser : Registry.LocalMachine;
			RegistryKey key = hive.CreateSubKey(args[i + 1]);
			key.SetValue(args[i + 2], args[i + 3]);
			key.Close();
			Console.WriteLine(args[i] + "\\" + args[i + 1] + " " + args[i + 2] + " = " + args[i + 3]);
		}
		return 0;
	}
}
