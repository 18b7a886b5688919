using System;

/// <summary>
/// Used for "time" issues and for converting said time to Json.
/// </summary>
[Serializable]
struct JsonDateTime
{
    public long value;

    public static implicit operator DateTime(JsonDateTime jdt)
    {
        // The long is a UTC Windows file time (100-ns ticks since 1601), so converting back always
        // yields a UTC DateTime.
        return DateTime.FromFileTimeUtc(jdt.value);
    }

    public static implicit operator JsonDateTime(DateTime dt)
    {
        // ToFileTimeUtc throws for dates before 1601 UTC, so DateTime.MinValue cannot be stored.
        return new JsonDateTime() { value = dt.ToFileTimeUtc() };
    }
}
