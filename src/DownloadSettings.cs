/*
 * Static, process-wide download choices: a cloud backup folder, original drive and user folders,
 * and new destination names.
 */
using System.Collections.Generic;
using System;
namespace EvriNia
{
    class DownloadSettings
    {
        public static FolderItem cloudBackupPC = null;
        public static FolderItem driveOrg = new FolderItem(null,null,null);
        public static String driveNew = null;
        public static List<FolderItem> userOrg = null;
        public static String userNew = null;
    }
}
