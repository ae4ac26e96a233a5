/*
 * Carries a channel's info and number as public fields, set after construction.
 */
using System;
using SystemEditor.SystemFile;

namespace SystemEditor.SystemFile.Views {
  public class ChannelChangedEventArgs :EventArgs {
    //
    public ChannelInfo ChannelInfo;
    //
    public int ChannelNum;
      
    public ChannelChangedEventArgs() {}      
  }
}
