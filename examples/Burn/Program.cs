// Burns the files named on the command line to the first drive, stepping the engine as the
// program's pages do: BSSMART_DRIVES=<folder> dotnet run --project examples/Burn -- <file>...
using System;
using System.IO;
using Smart = BurningStudioSmart.BurningStudioSmart;

using (var smart = new Smart())
{
    foreach (string file in args)
    {
        smart.AddFile(@"\" + Path.GetFileName(file), new FileInfo(file).Length, file);
    }

    void Print(string step, Smart.Result result)
    {
        Smart.StateInfo info = smart.GetStateInfo();
        Console.WriteLine("{0}: {1}, {2}, {3}%", step, result, (Smart.State)info.nState, info.nPercent);
    }

    Print("NEXT", smart.WorkNextStep());
    Print("Work", smart.Work());
    foreach (BurningStudioSmart.Drive drive in smart.Drives)
    {
        Console.WriteLine("drive: " + drive);
    }
    if (smart.Drives.Count == 0)
    {
        Console.WriteLine("no drive: set BSSMART_DRIVES");
        return;
    }

    using (new CancelAutoplay.CancelAutoplay(AppContext.BaseDirectory))
    {
        smart.SetCurrentDriveURI(smart.Drives[0].URI);
        Print("NEXT", smart.WorkNextStep());
    }

    while (smart.GetState() == Smart.State.STATE_BURNING)
    {
        Print("Work", smart.Work());
    }

    Console.WriteLine(smart.GetState() == Smart.State.STATE_INTERNALERROR ? smart.GetError() : smart.GetState().ToString());
}
