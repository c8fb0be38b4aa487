/*
 * Finds the editor executable path, preferring an InstallExe value from a versioned registry key
 * and falling back to a fixed path under Program Files. A completed lookup is cached in
 * _editorExePath, and later calls return it without touching the registry key they are given.
 */
using EditionConstantsCS;
using NeverTranslateNS;
using System;
using System.IO;
using WPFSharedFiles;

namespace WPFRecorder.FileManager
{
    public interface IEditorPathProvider
    {
        string EditorExePath(IRegistryKey registryKey);
    }

    public class EditorPathProvider : IEditorPathProvider
    {
        public static string DefaultEditorExePath()
        {
            return Path.Combine(new string[]
            {
                ProgramInfo.GetProgramFilesPath(),
                "ObsaDex",
                "Camtasia" + NeverTranslateClass.NeverTranslate(" 20") + @"20",
                RecorderDefines.EditorExeName
            });
        }

        /// <summary>
        /// Set only when opening and reading the key complete without an exception, so after a
        /// failure each call reads the registry again and returns the default path meanwhile.
        /// </summary>
        private string _editorExePath;

        public string EditorExePath(IRegistryKey registryKey)
        {
            if (!string.IsNullOrEmpty(_editorExePath))
            {
                return _editorExePath;
            }

            string text = string.Format(RecorderRegistryIdentifiers.REGISRY_KEY_FORMAT, "Camtasia Studio", "20");
            string text2 = EditorPathProvider.DefaultEditorExePath();
            IRegistryKey registryKey2 = null;
            try
            {
                registryKey2 = registryKey.OpenSubKey(text, false);
                // If the key or its InstallExe value is missing, the default path is used.
                text2 = Convert.ToString((registryKey2 != null) ? registryKey2.GetValue("InstallExe", text2) : text2);
                _editorExePath = text2;
            }
            catch
            {
            }
            finally
            {
                // The subkey is closed whether or not reading its value threw.
                if (registryKey2 != null)
                {
                    registryKey2.Close();
                }
            }
            return text2;
        }

    }
}
