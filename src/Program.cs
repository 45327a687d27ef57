/*
 * Runs self-checks over the model types at startup and prints a success line only if every check
 * passes. Each check goes through Assert, which throws InvalidOperationException with its message
 * on the first failure, so the later checks and the success line are skipped. The checks cover
 * size formatting, labels, change notification counts, category lookup, carve families, record
 * value equality and the lenient JSON accessors of EngineEvent.
 */
using System.Text.Json;
using FreeFileRecovery;

static void Assert(bool condition, string message)
{
    if (!condition) throw new InvalidOperationException(message);
}

static void RunTests()
{
    Assert(RecoveryItem.FormatSize(2048) == "2 KB", "size format should be human-readable");
    // The three sizes land in different units: 512 stays in bytes, 3145728 is 3 × 1048576 and
    // 2147483648 is 2 × 1073741824.
    Assert(RecoveryItem.FormatSize(512) == "512 B" && RecoveryItem.FormatSize(3145728) == "3 MB" && RecoveryItem.FormatSize(2147483648) == "2 GB", "sizes should pick B, MB and GB units");
    var item = new RecoveryItem { Id = "1", Name = "invoice.PDF", OriginalPath = "/", OutputPath = "/out", Size = 1024 };
    Assert(item.TypeLabel == "PDF", "type label should use uppercase extension");
    Assert(new RecoveryItem { Name = "README" }.TypeLabel == "FILE", "a name without extension should be labelled FILE");
    Assert(item.SizeLabel == RecoveryItem.FormatSize(1024), "size label should use shared formatter");
    Assert(item.StateLabel == "Found · not verified", "recovered files are not verified");
    // Counts every PropertyChanged raised from here on. The state change adds one, and the two
    // identical selection sets add only one more, giving 2.
    var changes = 0;
    item.PropertyChanged += (_, _) => changes++;
    item.StateLabel = "PDF · Document";
    Assert(item.StateLabel == "PDF · Document", "setting state should update the visible label");
    Assert(changes == 1, "state changes should notify WPF bindings");
    item.IsSelected = true;
    item.IsSelected = true;
    Assert(item.IsSelected && changes == 2, "selection should notify once per real change");
    Assert(item.Category == "Documents", "PDF should be in the Documents bucket");
    Assert(FileTypes.Category("x.NEF") == "Photos", "category matching should be case-insensitive");
    Assert(FileTypes.Category("x.exe") == "Other", "unknown extensions should be in Other");
    Assert(FileTypes.CarveFamilies.Length >= 5, "carver preset families should be exposed");
    Assert(FileTypes.CarveFamilies[0].Contains("webp"), "photo family should include WebP");
    Assert(FileTypes.CarveFamilies[1].Contains("pdf"), "document family should include PDF");
    Assert(FileTypes.CarveFamilies[2].Contains("zip"), "archive family should include ZIP");
    Assert(FileTypes.CarveFamilies[3].Contains("avi"), "video family should include AVI");
    Assert(FileTypes.CarveFamilies[4].Contains("flac"), "audio family should include FLAC");

    var source = new SourceSelection("/dev/disk2", "USB", true, 123, "FAT32");
    // Records compare by value, so two separately built instances with equal fields are equal.
    Assert(source == new SourceSelection("/dev/disk2", "USB", true, 123, "FAT32"), "source identity should be comparable");
    var partition = new PartitionInfo(0, "NTFS", 2048, 1048576);
    Assert(partition == new PartitionInfo(0, "NTFS", 2048, 1048576), "partition identity should be comparable");

    using var document = JsonDocument.Parse("{\"event\":\"progress\",\"count\":7,\"note\":null}");
    // Clone gives an element that stays valid after the using declaration disposes the document at
    // the end of the method.
    var evt = new EngineEvent(document.RootElement.Clone());
    Assert(evt.Event == "progress", "event name");
    Assert(evt.Number("count") == 7, "number conversion");
    Assert(evt.Text("note", "empty") == "empty", "null text fallback");
    // Builds an element holding a JSON true, the string "true" and the string "7". This shows that
    // strings are never read as flags or numbers, while Text still returns raw JSON for the
    // boolean.
    var found = new EngineEvent(JsonSerializer.SerializeToElement(new { verified = true, label = "true", count = "7" }));
    Assert(found.Number("count", -1) == -1, "a string number should give the fallback");
    Assert(found.Text("verified") == "true", "non-string text should be raw JSON");
    Assert(found.Flag("verified") && !found.Flag("label"), "only the literal true should be a flag");
    var request = new EngineRequest("recover", source, "/data", 0, "/out", "id", new[] { "1" }, new[] { "jpg" });
    // The with expression builds a new record with only Types replaced; request itself still holds
    // its original arrays.
    var copy = request with { Types = ["pdf"] };
    Assert(request.Ids![0] == "1" && copy.Types![0] == "pdf", "request records should retain collection data");
    var result = new EngineResult(0, false, 3, "done", ["ok"]);
    Assert(result.Diagnostics.Count == 1 && result.Count == 3, "result records should retain values");
}

RunTests();
Console.WriteLine("WPF model checks passed");
