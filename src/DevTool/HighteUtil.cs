/*
 * Finds the C header folders of installed GTM toolchains and resolves file names against them.
 * GetSortedDirList scans the version folders under the root named by the HTC_DEVELOPMENT
 * environment variable, keeps each mcs\include folder holding at least one .h file, and sorts the
 * folders newest version first; it yields nothing unless the project has a GTM target.
 * FindIncludedFile tries a name in each folder in that order and stops at the first hit, while
 * GetIncludeDir returns only the newest folder.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text.RegularExpressions;

//
//  SUPPORT FOR HIGHTEC'S INCLUDE FILES
//

//  The HighTec Mcs include directories are found below the HTC_DEVELOPMENT
//  environment variable, one per installed toolchain version.
//  The highest version that has header files is preferred.

namespace DevTool
{
    class HighteUtil
    {

        //--------------------------------------------------------------------------------------
        public static PASSFAIL FindIncludedFile( FileName fnBase, out FileName hightecIncludeFile )
        {
            // FAIL stands unless some candidate exists; with an empty folder list the loop never
            // runs.
            PASSFAIL ret = PASSFAIL.FAIL;

            hightecIncludeFile = new FileName();

            // always open the highest versions first
            foreach( OneIncludeDir oneDir in GetSortedDirList() )
            {
                FileName dir = new FileName();
                dir.Open( oneDir._dirInfo.FullName );
                dir.AddTrailingSlash();

                // The candidate is the folder path, with its trailing separator, followed by the
                // name read from fnBase.
                hightecIncludeFile.AddToName( dir, fnBase.Read() );

                if( hightecIncludeFile.IsExist )
                {
                    ret = PASSFAIL.PASS;
                    break;
                }
            }
            return ret;
        }

        //--------------------------------------------------------------------------------------
        //  Lookup
        //
        //  Locate the "mcs" include directory of the highest installed version.
        //
        public static PASSFAIL GetIncludeDir( out FileName includeDir )
        {
            PASSFAIL ret = PASSFAIL.FAIL;

            includeDir = new FileName();

            List<OneIncludeDir> list = GetSortedDirList();

            if( list.Count > 0 )
            {
                // Only the first, newest entry is tried; if it no longer exists as a folder, the
                // method fails rather than trying older versions.
                includeDir.Open( list[0]._dirInfo.FullName );
                if( includeDir.IsDirExist )
                {
                    ret = PASSFAIL.PASS;
                }
            }
            return ret;
        }

        //--------------------------------------------------------------------------------------
        private class OneIncludeDir
        {
            /// <summary>
            /// Both parts stay -1 when the folder name gives no single version match, which sorts
            /// such folders after every parsed version.
            /// </summary>
            public int _versionHi;
            public int _versionLo;
            public DirectoryInfo _dirInfo;

            //-------------------------
            // constructor
            public OneIncludeDir( int versionHi, int versionLo, DirectoryInfo dirInfo )
            {
                _versionHi = versionHi;
                _versionLo = versionLo;
                _dirInfo = dirInfo;
            }

            //-------------------------
            //  to String
            public override string ToString()
            {
                return "V" + _versionHi.ToString() + "." + _versionLo.ToString() + " " + _dirInfo.FullName;
            }
        }

        //--------------------------------------------------------------------------------------
        //  Privvate 
        //
        //  Find the "mcs" include directories of all installed versions,
        //  sorted with the highest version first.
        //
        private static List<OneIncludeDir> GetSortedDirList()
        {
            List<OneIncludeDir> list = new List<OneIncludeDir>();

            // With no GTM target in the project the list stays empty, so both public lookups
            // return FAIL.
            if( ProjectFile.IsAnyGtmTarget() )
            {
                Regex regEx = new Regex( @"v(?<verHi>[0-9]+)\.(?<verLo>[0-9]+)", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant );

                string val = Environment.GetEnvironmentVariable( "HTC_DEVELOPMENT" );
                if( AshUtil.IsValidStr( val ) )
                {
                    // Expected layout is root\toolchains\mcs\version folder\mcs\include; a missing
                    // base folder leaves the list empty.
                    DirectoryInfo infoBase = new DirectoryInfo( val + "\\toolchains\\mcs" );

                    if( infoBase.Exists )
                    {
                        foreach( DirectoryInfo oneVersion in infoBase.GetDirectories() )
                        {
                            //012345678
                            //v4.3.3.86
                            DirectoryInfo infoInclude = new DirectoryInfo( oneVersion.FullName + "\\mcs\\include" );

                            int verHi = -1;
                            int verLo = -1;
                            MatchCollection matches = regEx.Matches( oneVersion.Name );
                            if( matches.Count == 1 )
                            {
                                Match match = matches[0];
                                Group grpHi = match.Groups[ "verHi" ];
                                if( grpHi.Success )
                                {
                                    verHi = int.Parse( grpHi.ToString() );
                                }

                                Group grpLo = match.Groups[ "verLo" ];
                                if( grpLo.Success )
                                {
                                    verLo = int.Parse( grpLo.ToString() );
                                }
                            }

                            // Folders without .h files are skipped, so a version that has no
                            // headers gives way to an older one.
                            if( infoInclude.Exists 
                                && infoInclude.GetFiles( "*.h" ).Length != 0 )
                            {
                                list.Add( new OneIncludeDir( verHi, verLo, infoInclude ) );
                            }
                        }
                    }
                }
                list.Sort(
                delegate( OneIncludeDir t1, OneIncludeDir t2 )
                {
                    // Descending order, since a positive result puts t1 after t2. Example: t1 v4.3
                    // against t2 v4.10 gives diff 0 and diff2 10 - 3 = 7, so v4.10 sorts first;
                    // versions compare as numbers, not text.
                    int diff = t2._versionHi - t1._versionHi;
                    int diff2 = t2._versionLo - t1._versionLo;
                    if( diff == 0 )
                    {
                        return diff2;
                    }
                    return diff;
                } );
            }
            return list;
        }
    }
}
