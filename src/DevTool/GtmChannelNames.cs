/*
 * Builds display name lists for a GTM module type, asking Gasket.GetGtmModuleInfo for the cluster
 * and channel counts and numbering the names from zero.
 */
using System.Collections.Generic;

namespace DevTool
{
    /// <summary>
    /// It uses generated text names and numeric counts for the GTM module type.
    /// These should be used in DevTool controls that demand channel lists.
    /// </summary>
    class GtmChannelNames
    {
        public enum Flavor
        {
            Thin,
            Standard
        }

        public static void GetClusterAndChanNameLists(
            GTM_MODULE_TYPE moduleType,
            int clusterNum_NOT_USED_YET,
            Flavor flavor,
            out List<string> clusterNameList,
            out List<string> channelNameList
            )
        {
            // Both lists are always created, so a count of zero or less returns empty lists rather
            // than null.
            clusterNameList = new List<string>();
            channelNameList  = new List<string>();

            int clusterCount;
            int channelCount;
            string clusterName;
            string channelName;

            Gasket.GetGtmModuleInfo( moduleType, out clusterCount, out channelCount, out clusterName, out channelName );


            // With a cluster count of 3 this yields Cluster 0, Cluster 1 and Cluster 2; channel
            // names follow the same pattern.
            for( int i = 0; i < clusterCount; i++ )
            {
                string s = "Cluster " + i;
                clusterNameList.Add( s );
            }

            for( int i = 0; i < channelCount; i++ )
            {
                string s = "Channel " + i;
                channelNameList.Add( s );
            }
        }
    }
}
