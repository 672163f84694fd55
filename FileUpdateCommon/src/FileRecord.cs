/*
 * Holds the recorded state of one file: its name, an optional size and update date, an owner and a
 * SHA1 text. Each is kept through a getter and setter pair that stores the value as given, with
 * nothing validated or derived. ToString turns the record into a single comma-separated line.
 */
using JalvazaMvvm2.Util;
using System;
using System.Text;

/// <summary>
/// ファイルの状態を保持するクラスです
/// </summary>
internal sealed class FileRecord
{
    private const string UpdateDateFormat = "UPDATE_DATE_FORMAT";

    private string fileName;
    private long? fileSize;
    private DateTime? updateDate;
    private string owner;
    private string sha1;

    public FileRecord()
    {
    }

    public string GetFileName()
    {
        return fileName;
    }

    public void SetFileName(string value)
    {
        fileName = value;
    }

    public long? GetFileSize()
    {
        return fileSize;
    }

    public void SetFileSize(long? value)
    {
        fileSize = value;
    }

    public DateTime? GetUpdateDate()
    {
        return updateDate;
    }

    public void SetUpdateDate(DateTime? value)
    {
        updateDate = value;
    }

    public string GetOwner()
    {
        return owner;
    }

    public void SetOwner(string value)
    {
        owner = value;
    }

    public string GetSha1()
    {
        return sha1;
    }

    public void SetSha1(string value)
    {
        sha1 = value;
    }

    /// <summary>
    /// Always emits five fields joined by four commas and leaves a field empty when its value is
    /// null, or empty for owner and SHA1. A record holding only the name "a.txt" becomes
    /// "a.txt,,,,".
    /// </summary>
    public override string ToString()
    {
        StringBuilder builder = new StringBuilder();
        builder.Append(GetFileName());
        builder.Append(',');
        if (GetFileSize().HasValue)
        {
            builder.Append(GetFileSize().Value);
        }
        builder.Append(',');
        if (GetUpdateDate().HasValue)
        {
            // The date pattern is not fixed here; it is fetched by the UPDATE_DATE_FORMAT key on
            // each call, so the date text follows whatever that message entry holds.
            builder.Append(GetUpdateDate().Value.ToString(XmlMessageUtil.GetMessageAsAid(UpdateDateFormat)));
        }
        builder.Append(',');
        if (!string.IsNullOrEmpty(GetOwner()))
        {
            builder.Append(GetOwner());
        }
        builder.Append(',');
        if (!string.IsNullOrEmpty(GetSha1()))
        {
            builder.Append(GetSha1());
        }
        return builder.ToString();
    }
}
