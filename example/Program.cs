using System;
using ZalveTia.Builder;

// Converts an LRP folder to an MBT file, printing each progress event and the result.
if (args.Length < 2)
{
    Console.Error.WriteLine("usage: dotnet run --project example -- <lrp folder> <mbt file>");
    return 1;
}

using (GSOLRPToMBT builder = new GSOLRPToMBT(args[0], args[1]))
{
    builder.BIDGetProgressInfoEvent += (sender, e) => Console.WriteLine(e.Percentage + "% " + e.Message);
    Console.WriteLine(builder.Build());
}
return 0;
