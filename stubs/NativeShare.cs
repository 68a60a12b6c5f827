// Stands in for the NativeShare package (the device's share sheet): Share prints what it would share.
using System;
using System.Collections.Generic;

public class NativeShare
{
    readonly List<string> files = new List<string>();
    string subject = string.Empty, text = string.Empty;

    public NativeShare AddFile(string filePath) { files.Add(filePath); return this; }
    public NativeShare SetSubject(string value) { subject = value; return this; }
    public NativeShare SetText(string value) { text = value; return this; }

    public void Share()
    {
        Console.WriteLine("share: " + string.Join(", ", files) + " | " + subject + " | " + text.Replace("\n", " "));
    }
}
