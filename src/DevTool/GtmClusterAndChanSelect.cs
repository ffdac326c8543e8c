/*
 * Builds and fills a pair of cluster and channel pickers for timer-module channels inside a parent
 * control. CreateGtmModuleSelect must run first: it makes both label/combo-box pairs, lays them
 * out left to right on one row, adds them to the parent and hands them back through its ref
 * parameters. ConfigureGtmModuleSelect then refills both boxes from GtmChannelNames for the given
 * module type and cluster, selects the requested items, and lets AshUtil lay the pairs out again.
 * A failure while configuring is reported through Gasket.Bug and is not passed to the caller.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevTool {
//*******************************************************************************************************
//* G T M   C L U S T E R   A N D   C H A N N E L   S E L E C T 
//***********************************************************************************************************
internal class GtmClusterAndChanSelect {
        
  //***************************************************************************
  //* CREATE   G T M   M O D U L E   S E L E C T
  //***************************************************************************
  public static void CreateGtmModuleSelect(Control p,  ref Label clusterLabel, ref ComboBox clusterComboBox, ref Label channelLabel, ref ComboBox channelComboBox ) {
    clusterLabel  = new Label   (){Name=          "ClusterLabel",   Text="Cluster",  Location=new Point(       0, 0 ), Anchor=AnchorStyles.Top|AnchorStyles.Left };
    p.Controls.Add (clusterLabel);
    // Each control's X position comes from the Right edge of the control before it, using the
    // sizes those controls have when they are created; ConfigureGtmModuleSelect lays them out
    // again once the boxes hold text.
    clusterComboBox = new ComboBox(){Name=        "ClusterComboBox", Location=new Point(clusterLabel.Right + 10,0 ), Anchor=AnchorStyles.Top|AnchorStyles.Left, MaxDropDownItems=33 };
    p.Controls.Add (clusterComboBox);

    channelLabel = new Label(){Name=              "ChannelLabel",   Text="Channel",  Location=new Point(clusterComboBox.Right+10, 0 ), Anchor=AnchorStyles.Top|AnchorStyles.Left  };
    p.Controls.Add (channelLabel);
    channelComboBox = new ComboBox(){Name=        "ChannelComboBox", Location=new Point(channelLabel.Right+10, 0 ), Anchor=AnchorStyles.Top|AnchorStyles.Left, MaxDropDownItems=33 };
    p.Controls.Add (channelComboBox);
  } // CreateGtmModuleSelect


  //***********************************************************************************************************
  public static void ConfigureGtmModuleSelect( GTM_MODULE_TYPE moduleType, int selectedClusterIndex, int selectedChannelIndex, Label clusterLabel, ComboBox clusterComboBox, Label channelLabel, ComboBox channelComboBox ) {
    try {
      clusterComboBox.Items.Clear();
      channelComboBox.Items.Clear();
      List<string> clusterStrList;
      List<string> channelStrList;
      // The channel names depend on the selected cluster, so this call has to be repeated whenever
      // the cluster selection changes.
      GtmChannelNames.GetClusterAndChanNameLists( moduleType, selectedClusterIndex, GtmChannelNames.Flavor.Standard, out clusterStrList, out channelStrList );
      foreach( string clusterStr in clusterStrList ) {
        clusterComboBox.Items.Add( clusterStr );
      }
      foreach( string channelStr in channelStrList) {
        channelComboBox.Items.Add( channelStr );
      }
      // A requested index is kept only when it is non-negative and AshUtil.MinMaxInt, given the
      // bounds 0 and Count-1, returns it unchanged; otherwise the first item is selected. If a
      // list is empty, setting SelectedIndex to 0 throws, and the catch below handles it.
      bool isClusterSelectOk = selectedClusterIndex >= 0 && (selectedClusterIndex == AshUtil.MinMaxInt( 0, selectedClusterIndex, clusterStrList.Count-1) );
      clusterComboBox.SelectedIndex = isClusterSelectOk ? selectedClusterIndex : 0;
      bool isChanSelectOk   = selectedChannelIndex >= 0 && (selectedChannelIndex == AshUtil.MinMaxInt( 0, selectedChannelIndex, channelStrList.Count -1) );
      channelComboBox.SelectedIndex = isChanSelectOk ? selectedChannelIndex : 0;
      AshUtil.RepositionAndResizeTwoLabelComboBoxPairs( clusterLabel, clusterComboBox, channelLabel, channelComboBox );
    }
    catch( Exception e ) {
      // The numeric argument is passed to Gasket.Bug together with the exception.
      Gasket.Bug( e, 1180948948);
    }
  } // ConfigureGtmModuleSelect
} // class GtmClusterAndChanSelect
} // namespace DevTool
