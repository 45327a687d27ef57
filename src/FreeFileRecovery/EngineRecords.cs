/*
 * Immutable records that carry what the recovery engine is asked to do and what it reports back: a
 * chosen source and its partitions, a request, a final result, and events that wrap parsed JSON.
 * EngineEvent reads its fields leniently and returns a caller-given fallback when a key is missing
 * or holds the wrong kind of value, instead of throwing.
 */
using System.IO;
using System.Text.Json;

namespace FreeFileRecovery;

public sealed record SourceSelection(string Path, string DisplayName, bool IsDevice, long Size = 0, string FileSystem = "");
public sealed record PartitionInfo(int Index, string FileSystem, long Offset, long Size);
public sealed record EngineEvent(JsonElement Data)
{
    public string Event => Text("event");
    /// <summary>
    /// A JSON null gives the fallback; other non-string values come back as raw JSON text, e.g. 7
    /// gives "7" and true gives "true".
    /// </summary>
    public string Text(string key, string fallback = "") => Data.TryGetProperty(key, out var value) && value.ValueKind != JsonValueKind.Null ? value.ValueKind == JsonValueKind.String ? value.GetString() ?? fallback : value.GetRawText() : fallback;
    /// <summary>
    /// Only a JSON number that fits in a long is accepted. A quoted "7", a fraction such as 1.5 or
    /// an out-of-range value gives the fallback.
    /// </summary>
    public long Number(string key, long fallback = 0) => Data.TryGetProperty(key, out var value) && value.ValueKind == JsonValueKind.Number && value.TryGetInt64(out var number) ? number : fallback;
    /// <summary>
    /// Only the JSON literal true counts; false, a missing key or the string "true" all give false.
    /// </summary>
    public bool Flag(string key) => Data.TryGetProperty(key, out var value) && value.ValueKind == JsonValueKind.True;
}
public sealed record EngineRequest(string Mode, SourceSelection Source, string WorkingDirectory, int? Partition = null, string? Destination = null, string? SourceId = null, string[]? Ids = null, string[]? Types = null);
public sealed record EngineResult(int ExitCode, bool Cancelled, int Count, string Status, IReadOnlyList<string> Diagnostics);
