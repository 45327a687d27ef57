/*
 * Describes one recoverable file for display. Its identity, paths and size are fixed when it is
 * created, and its type, size and category labels are recomputed from the name and size on each
 * read. Only the state text and the selection flag can change, and each raises PropertyChanged
 * with the property's name so bound views refresh. FileTypes maps extensions to display categories
 * and holds the extension families offered to the carver.
 */
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;

namespace FreeFileRecovery;

public sealed class RecoveryItem : INotifyPropertyChanged
{
    private bool selected;
    public string Id { get; init; } = "";
    public string Name { get; init; } = "";
    public string OriginalPath { get; init; } = "";
    public string OutputPath { get; init; } = "";
    public long Size { get; init; }
    /// <summary>
    /// Takes the extension without its dot and upper-cases it, so "invoice.pdf" gives "PDF". A name
    /// with no extension, such as "README", gives an empty string and so falls back to "FILE".
    /// </summary>
    public string TypeLabel => Path.GetExtension(Name).TrimStart('.').ToUpperInvariant() is {Length: >0} ext ? ext : "FILE";
    public string SizeLabel => FormatSize(Size);
    public string Category => FileTypes.Category(Name);
    private string state = "Found · not verified";
    /// <summary>
    /// Notifies on every set, even when the new text equals the old one.
    /// </summary>
    public string StateLabel { get => state; set { state = value; Changed(); } }
    /// <summary>
    /// Setting the same value again returns early, so no notification fires.
    /// </summary>
    public bool IsSelected { get => selected; set { if (selected == value) return; selected = value; Changed(); } }
    public event PropertyChangedEventHandler? PropertyChanged;
    private void Changed([CallerMemberName] string? property = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
    /// <summary>
    /// Thresholds are powers of 1024, with up to two decimals and trailing zeros dropped: 2048
    /// gives "2 KB" and 3145728 gives "3 MB".
    /// </summary>
    public static string FormatSize(long size) => size switch
    {
        < 1024 => $"{size:N0} B", < 1048576 => $"{size/1024.0:0.##} KB", < 1073741824 => $"{size/1048576.0:0.##} MB", _=>$"{size/1073741824.0:0.##} GB"
    };
}

public static class FileTypes
{
    private static readonly HashSet<string> Photos = new(StringComparer.OrdinalIgnoreCase){".jpg",".jpeg",".png",".gif",".bmp",".tif",".tiff",".webp",".heic",".cr2",".nef"};
    private static readonly HashSet<string> Documents = new(StringComparer.OrdinalIgnoreCase){".pdf",".txt",".doc",".docx",".xls",".xlsx",".ppt",".pptx",".rtf",".odt",".csv"};
    private static readonly HashSet<string> Archives = new(StringComparer.OrdinalIgnoreCase){".zip",".7z",".rar",".gz",".tar"};
    private static readonly HashSet<string> Video = new(StringComparer.OrdinalIgnoreCase){".mp4",".mov",".avi",".mkv",".wmv",".mpg",".mpeg",".3gp"};
    private static readonly HashSet<string> Audio = new(StringComparer.OrdinalIgnoreCase){".mp3",".wav",".flac",".aac",".ogg",".m4a"};
    /// <summary>
    /// Each inner array is a family of extensions without dots, and the last family is empty. Some
    /// extensions appear in more than one family, such as mov and zip.
    /// </summary>
    public static readonly string[][] CarveFamilies = {["jpg","png","gif","bmp","tif","webp","mov"],["pdf","txt","doc","zip"],["zip","7z","rar","gz","tar"],["mov","avi","mkv","mpg"],["mp3","wav","flac","ogg","mov"],[]};
    /// <summary>
    /// Checks the extension against Photos, Documents, Archives, Video and Audio in that order, and
    /// the first match wins. Matching ignores case, and anything else is "Other".
    /// </summary>
    public static string Category(string path) => Photos.Contains(Path.GetExtension(path)) ? "Photos" : Documents.Contains(Path.GetExtension(path)) ? "Documents" : Archives.Contains(Path.GetExtension(path)) ? "Archives" : Video.Contains(Path.GetExtension(path)) ? "Video" : Audio.Contains(Path.GetExtension(path)) ? "Audio" : "Other";
}
