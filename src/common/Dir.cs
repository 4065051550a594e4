/*
 * Works out where the report data is stored: a per-user application-data folder, an optional area
 * subfolder, and the v2 program's folder. The type initializer computes the default folder and
 * creates it, along with any missing parents, before any member runs. Callers can move the shared
 * current data folder only to a directory that already exists.
 */
using System;
using System.IO;
using fensaRex.ShokiShuuchuuJissekiKanri.Data;


namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    public class Dir
    {
        public const string DataFileName = "jisseki.dat";

        static string appName = "認知症初期集中支援実績報告用プログラムv3";
        /// <summary>
        /// Initializers run in declaration order, so appName is already set here; declaring this
        /// field above appName would pass null to Path.Combine and fail the type initializer.
        /// </summary>
        static string dataDir = AppDataPath;

        static Dir()
        {
            // The result of CreateDirectoryR is not checked, so a folder that cannot be created
            // leaves dataDir naming a missing path instead of throwing.
            dataDir = Dir.AppDataPath;
            if (!Directory.Exists(dataDir))
            {
                Dir.CreateDirectoryR(dataDir);
            }
        }

        public static string AppDataPath
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), appName);
            }
        }

        public static string JissekiDataDirectory
        {
            get
            {
                return dataDir;
            }

            set
            {
                // A value naming no existing directory is dropped without notice and the previous
                // folder is kept.
                if (Directory.Exists(value))
                {
                    dataDir = value;
                }
            }
        }

        /// <summary>
        /// AppDataDirectory/[areaID]
        /// </summary>
        /// <param name="areaID"></param>
        /// <returns></returns>
        public static string GetDefaultJissekiDataDirectory(string areaID)
        {
            // For example, an areaID of "12" gives the application-data folder followed by \12;
            // nothing is created here.
            return Path.Combine(AppDataPath, areaID);
        }

        public static string GetDefaultJissekiDataDirectory()
        {
            return Dir.GetDefaultJissekiDataDirectory(SettingDataSet.AreaID);
        }

        /// <summary>
        /// ディレクトリが存在する且つディレクトリ内にファイルが存在するか
        /// </summary>
        /// <param name="dir"></param>
        /// <returns></returns>
        public static bool DataExists(string dir)
        {
            if (Directory.Exists(dir))
            {
                // Only the fixed file name is tested, so a folder holding other files still counts
                // as having no data.
                string path = Path.Combine(dir, DataFileName);
                if (File.Exists(path))
                {
                    return true;
                }
            }

            return false;
        }

        public static bool CreateDirectoryR(string dir)
        {
            try
            {
                if (Directory.Exists(dir))
                {
                    return true;
                }
                // Parents are created first by recursion, stopping at a root where
                // GetDirectoryName yields null or empty; any exception along the way becomes
                // false.
                string parent = Path.GetDirectoryName(dir);
                if (!string.IsNullOrEmpty(parent) && !Directory.Exists(parent))
                {
                    if (!Dir.CreateDirectoryR(parent))
                    {
                        return false;
                    }
                }

                Directory.CreateDirectory(dir);
                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// "Name (2)"
        /// </summary>
        /// <param name="dir"></param>
        /// <returns></returns>
        public static string GetUniqueNameWithNumbering(string dir)
        {
            if (Directory.Exists(dir) == false) return dir;
            int i = 1;
            string newDirName = null;
            do
            {
                // If dir exists and "dir (1)" also exists, the result is "dir (2)"; only
                // directories are tested, so a file with that name is not avoided.
                newDirName = string.Format("{0} ({1})", dir, i++);
            }
            while (Directory.Exists(newDirName));

            return newDirName;
        }

        public class OldVersions
        {
            static string v2AppName = "認知症初期集中支援実績報告用プログラムv2";
            static string v2DataFile = "jisseki.dat";
            static string v1AppName = "認知症初期集中支援実績報告用プログラム";

            public static string V2JissekiDataDirectory
            {
                get
                {
                    return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), v2AppName);
                }
            }

            public static bool V2DataExists
            {
                get
                {
                    // Any exception while resolving or probing the path is swallowed and reported
                    // as no data.
                    try
                    {
                        string dataDir = V2JissekiDataDirectory;
                        if (Directory.Exists(dataDir))
                        {
                            if (File.Exists(Path.Combine(dataDir, v2DataFile)))
                            {
                                return true;
                            }
                        }
                    }
                    catch { }

                    return false;
                }
            }

            public static string V2DataFilePath
            {
                get
                {
                    // The path is built without checking that the file exists.
                    return Path.Combine(V2JissekiDataDirectory, v2DataFile);
                }
            }
        }
    }
}
