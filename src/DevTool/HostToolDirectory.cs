/*
 * Reads and writes the CPU32 toolchain install folder, which is kept under a fixed key in the
 * local-machine registry hive. GetCpu32ToolDir walks the CPU32 subkey and returns the
 * InstallationDirectory value of the first version subkey it meets. It returns null when any part
 * of that path is absent or fails. SetCpu32ToolDir writes the value under one fixed version
 * subkey, so a later read finds it when that is the only version present.
 */
using Microsoft.Win32;
using System;
using System.Windows.Forms;

namespace DevTool
{
    internal class HostToolDirectory
    {
        private static string _registry_key = @"SOFTWARE\BELREZA\Generic Host Tools";
        private static string _tool_target_subkey_cpu32 = "CPU32";

        //
        // Collecting the parent installation folder of the tools...
        //
        public static string GetCpu32ToolDir()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(_registry_key))
            {
                if (key != null)
                {
                    /*
                     *  get the path of the installed tools: cpu32, the current version installed
                     */
                    //  CPU32
                    try
                    {
                        using (RegistryKey cpu32Key = key.OpenSubKey(_tool_target_subkey_cpu32))
                        {
                            // When the CPU32 subkey is absent, cpu32Key is null and this call
                            // throws; the empty catch below turns that, and a missing
                            // InstallationDirectory value, into a null result.
                            string[] subKeys = cpu32Key.GetSubKeyNames();
                            foreach (string subKeyName in subKeys)
                            {
                                using (RegistryKey subRegistryKey = cpu32Key.OpenSubKey(subKeyName))
                                {
                                    object installDir = subRegistryKey.GetValue("InstallationDirectory");
                                    string toolBaseDir = installDir.ToString();
                                    // Only the first version subkey is read; any other versions
                                    // are ignored.
                                    return toolBaseDir;
                                }
                            }
                        }
                    }
                    catch { } // No relevant registry keys were found.
                } // else 2: Relevant registry key was not found.
            } // else 1: Registry key for the installed target was not found.
            return (null);
        }

        //
        //  set the registry to access the chosen toolset
        //
        public static bool SetCpu32ToolDir(string toolBaseDir)
        {
            string subKeyStr = _registry_key + @"\" + _tool_target_subkey_cpu32 + @"\" + "Version 1.00A";
            try
            {
                // Any exception here, such as lacking write access to the machine hive, makes the
                // method return false instead of propagating.
                RegistryKey toolKey = Registry.LocalMachine.CreateSubKey(subKeyStr);
                toolKey.SetValue("InstallationDirectory", toolBaseDir);
            }
            catch
            {
                return (false);
            }

            return (true);
        }
    }
}
