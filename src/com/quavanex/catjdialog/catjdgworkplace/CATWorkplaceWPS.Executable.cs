using System;

namespace com.quavanex.catjdialog.catjdgworkplace
{

public partial class CATWorkplaceWPS
{
    //------------------------------------------------
    // sets the execute bits of a generated .sh
    // where the platform has them
    //------------------------------------------------
    private void makeExecutable(String path)
    {
       if (OperatingSystem.IsWindows())
          return;
       System.IO.File.SetUnixFileMode(path, System.IO.File.GetUnixFileMode(path)
          | System.IO.UnixFileMode.UserExecute
          | System.IO.UnixFileMode.GroupExecute
          | System.IO.UnixFileMode.OtherExecute);
    }
}
}
