/*
 * Formats a byte count with one decimal and a unit suffix.
 */
using System;

public static class FileSizeFormatter
{
    static string[] suffixes = new string[] { "Bytes", "KB", "MB", "GB", "TB", "PB" };
    public static string FormatSize(Int64 bytes)
    {
        int counter = 0;
        decimal number = (decimal)bytes;
        // Rounding the quotient decides each step: 600 gives 0.6 KB, but 512 stays 512.0 Bytes
        // because 0.5 rounds to even.
        while (Math.Round(number / 1024) >= 1)
        {
            number = number / 1024;
            counter++;
        }
        return string.Format("{0:n1} {1}", number, suffixes[counter]);
    }
}
