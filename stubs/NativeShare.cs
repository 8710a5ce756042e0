// Stand-in for the NativeShare plugin: the platform share sheet; Share prints what it shares.
using System;

public class NativeShare
{
    private string _file;
    private string _subject;
    private string _text;

    public NativeShare AddFile(string filePath)
    {
        _file = filePath;
        return this;
    }

    public NativeShare SetSubject(string subject)
    {
        _subject = subject;
        return this;
    }

    public NativeShare SetText(string text)
    {
        _text = text;
        return this;
    }

    public void Share()
    {
        Console.WriteLine("[share] " + _subject + " | " + _text + (_file != null ? " | " + _file : ""));
    }
}
