/*
 * Locates a GDAL installation on disk and records its folder and the full paths of
 * gdal_translate.exe and gdalwarp.exe in shared static fields. The static constructor runs the
 * search before any member is first used, scanning drives C to Z through CheckDriveForGDAL until
 * one candidate folder is accepted. If no drive is accepted, the user sees a message box and the
 * process ends. AddToPath depends on Dir from that search and exposes the found folder to the
 * current process through PATH and GDAL_DATA.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Diagnostics;

namespace ThemaG
{
    static class GDALtools
    {
        /// <summary>
        /// Folder that AddToPath prepends to PATH; it is set to empty only just before the process
        /// exits on a failed search.
        /// </summary>
        public static string Dir;
        /// <summary>
        /// Full path of gdal_translate.exe, or null when the chosen folder holds it neither
        /// directly nor in a bin subfolder.
        /// </summary>
        public static string GDAL_Translate;
        public static string GDAL_Warp;

        /// <summary>
        /// Runs once, before the first use of any member, so callers reading Dir or the executable
        /// paths see the search result.
        /// </summary>
        static GDALtools()             //called by runtime
        {
            if (Dir == null)
            {
                FindGDALtools();
            }
        }


        /// <summary>
        /// Returns false with nothing changed when Dir is null; otherwise it puts Dir ahead of
        /// every existing PATH entry so its executables are found before other copies.
        /// </summary>
        public static bool AddToPath()
        {
            if (Dir == null)
            {

                return false;
            }
            string pathValue = System.Environment.GetEnvironmentVariable("PATH");
            pathValue = Dir + ";" + pathValue;
            // Both variables change only in this process's environment, which child processes
            // started from it inherit; for example, Dir C:\osgeo4w\bin gives GDAL_DATA
            // C:\osgeo4w\bin\gdal-data.
            System.Environment.SetEnvironmentVariable("PATH", pathValue, EnvironmentVariableTarget.Process);
            pathValue = Dir + "\\gdal-data";
            System.Environment.SetEnvironmentVariable("GDAL_DATA", pathValue, EnvironmentVariableTarget.Process);

            return true;
        }

        /// <summary>
        /// Checks drives in letter order and stops at the first one that CheckDriveForGDAL accepts,
        /// so an installation on C wins over one on D.
        /// </summary>
        public static bool FindGDALtools()
        {
            bool ret = false;
            // 'C' and 'Z' convert to 67 and 90, giving 24 drive letters; drives that do not exist
            // simply fail the Directory.Exists checks.
            for (int i = Convert.ToInt16('C'); (i <= Convert.ToInt16('Z')) && !ret; i++)
            {
                string drive = Convert.ToChar(i) + ":";
                if (CheckDriveForGDAL(drive))
                {
                    ret = true;
                    break;
                }
            }
            // Nothing was found on any drive, so after the message is dismissed the whole process
            // ends with exit code -1.
            if (!ret)
            {
                string message = "Can't find GDAL parent (see www.gdal.org).";
                MessageBox.Show(message, "GDAL is Required");
                Dir = "";
                Environment.Exit(-1);
                return false;
            }
            else
            {
                return true;
            }

        }

        /// <summary>
        /// Tries four candidates in order: index 0 is the gdal folder beside the running
        /// executable, then Program Files (x86), Program Files and osgeo4w at the drive root.
        /// </summary>
        private static bool CheckDriveForGDAL(string Drive)
        {
            for (int gdalDir=0; gdalDir < 4 ; gdalDir++)

            {
                string dirn;
                // Index 0 does not depend on Drive, so an existing gdal folder beside the
                // executable ends the search on drive C through one of the two branches below.
                if (gdalDir == 1)
                {
                    dirn=(Drive + "\\Program Files (x86)");
                }
                else if (gdalDir == 2)
                    dirn=(Drive + "\\Program Files");
                else if(gdalDir==3) dirn= (Drive + "\\osgeo4w");
                else
                    dirn = (Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) +
                        "\\gdal");

                if (Directory.Exists(dirn))
                {
                    // The match is on the whole lowercased path, so any candidate whose path
                    // contains osgeo4w takes this branch and uses its bin subfolder; for example,
                    // C:\osgeo4w becomes C:\osgeo4w\bin.
                    if (dirn.ToLower().Contains("osgeo4w"))
                    {
                        Dir = dirn + "\\bin";
                        if (File.Exists(Dir + "\\gdal_translate.exe"))
                        {
                            GDAL_Translate = Dir + "\\gdal_translate.exe";
                        }
                        else if (File.Exists(Dir + "\\bin\\gdal_translate.exe"))
                        {
                            GDAL_Translate = Dir + "\\bin\\gdal_translate.exe";
                        }
                        if (File.Exists(Dir + "\\gdalwarp.exe"))
                        {
                            GDAL_Warp = Dir + "\\gdalwarp.exe";
                        }
                        else if (File.Exists(Dir + "\\bin\\gdalwarp.exe"))
                        {
                            GDAL_Warp = Dir + "\\bin\\gdalwarp.exe";
                        }
                        // Returns true whether or not either executable was found, so
                        // GDAL_Translate and GDAL_Warp can stay null.
                        return true;
                    }
                    else if (dirn.ToLower().Contains("gdal"))
                    {
                        Dir = dirn;
                        if (File.Exists(Dir + "\\gdal_translate.exe"))
                        {
                            GDAL_Translate = Dir + "\\gdal_translate.exe";
                        }
                        else if (File.Exists(Dir + "\\bin\\gdal_translate.exe"))
                        {
                            GDAL_Translate = Dir + "\\bin\\gdal_translate.exe";
                        }
                        if (File.Exists(Dir + "\\gdalwarp.exe"))
                        {
                            GDAL_Warp = Dir + "\\gdalwarp.exe";
                        }
                        else if (File.Exists(Dir + "\\bin\\gdalwarp.exe"))
                        {
                            GDAL_Warp = Dir + "\\bin\\gdalwarp.exe";
                        }
                        return true;
                    }
                    else
                    {
                        // The first subfolder whose name contains GDAL in any case and that holds
                        // gdal_translate is taken, for example "GDAL 2.1" or "release-gdal".
                        string[] dirs = Directory.GetDirectories(dirn);
                        foreach (string d in dirs)
                        {
                            string dd = d.ToUpper();

                            // Dir is set before the file checks, so a matching subfolder without
                            // gdal_translate still leaves Dir pointing at it while the loop
                            // continues.
                            if (dd.Contains("GDAL"))  //find GDAL directory that may have extra stuff appended
                            {
                                Dir = d;
                                if (File.Exists(Dir + "\\gdal_translate.exe"))
                                {
                                    GDAL_Translate = Dir + "\\gdal_translate.exe";
                                }
                                else if (File.Exists(Dir + "\\bin\\gdal_translate.exe"))
                                {
                                    GDAL_Translate = Dir + "\\bin\\gdal_translate.exe";
                                }
                                if (File.Exists(Dir + "\\gdalwarp.exe"))
                                {
                                    GDAL_Warp = Dir + "\\gdalwarp.exe";
                                }
                                else if (File.Exists(Dir + "\\bin\\gdalwarp.exe"))
                                {
                                    GDAL_Warp = Dir + "\\bin\\gdalwarp.exe";
                                }
                                // Only gdal_translate decides the match, and gdalwarp may be
                                // missing; a subfolder without gdal_translate lets the loop try
                                // the next one.
                                if (GDAL_Translate != null)
                                    return true;
                            }
                        }
                    }
                }
            }
            // None of the four candidates on this drive matched, so FindGDALtools moves on to the
            // next letter.
            return false;
        }
    }
}
