/*
 * Builds a small Root tree with one packageset, one package and two levels, then writes it to a
 * file with DataBuilder. It reads the file back into a new Root and prints every field of the
 * loaded tree in the same nesting order. The write's using block must close the file before the
 * read opens the same path, or the reader could see an unflushed file.
 */
using System;
using System.IO;
using Data;

/// <summary>
/// Saves a small Root with DataBuilder to the file named by the first argument (game.bytes when
/// none is given), loads it back from that file and prints what was loaded.
/// </summary>
static class Program
{
    static void Main(string[] args)
    {
        // With no arguments the file lands in the working directory, and File.Create below
        // replaces any file already there.
        var path = args.Length > 0 ? args[0] : "game.bytes";
        var model = new DataBuilder();

        // The second level sets isHard and isReverse to 1 while the first leaves them at 0, so the
        // printout shows both a set and an unset value for each flag.
        var root = new Root
        {
            options = new Options { key = "options" },
            resume = new Resume { key = "resume" },
            packagesets = new[]
            {
                new Packageset
                {
                    num = 1, name = "starter", display = "Starter", interval = 3, timeLimit = 60.5f, key = "set1",
                    packages = new[]
                    {
                        new Package
                        {
                            num = 1, name = "easy", display = "Easy", key = "pack1",
                            levels = new[]
                            {
                                new Level { num = 1, level = new[] { new byte[] { 1, 0, 2 }, new byte[] { 0, 3, 0 } }, blockcount = 3, movecount = 4,
                                            solution = new[] { new byte[] { 1, 2 } }, blockType = new[] { 0, 1, 2 }, goalCol = 2, key = "level1" },
                                new Level { num = 2, level = new[] { new byte[] { 2, 2 }, new byte[] { 1, 0 } }, blockcount = 2, movecount = 7,
                                            solution = new[] { new byte[] { 3, 1 } }, isHard = 1, blockType = new[] { 1, 1 }, goalCol = 1, isReverse = 1, key = "level2" }
                            }
                        }
                    }
                }
            }
        };

        using (var file = File.Create(path))
            model.Serialize(file, root);

        Root loaded;
        using (var file = File.OpenRead(path))
            loaded = (Root)model.Deserialize(file, null, typeof(Root));

        // The length is read after both streams are closed, so it is the full size written by
        // Serialize.
        Console.WriteLine($"{path}: {new FileInfo(path).Length} bytes, options {loaded.options.key}, resume {loaded.resume.key}");
        foreach (var set in loaded.packagesets)
        {
            Console.WriteLine($"packageset {set.num} {set.name} \"{set.display}\" interval {set.interval} timeLimit {set.timeLimit} key {set.key}");
            foreach (var package in set.packages)
            {
                Console.WriteLine($"  package {package.num} {package.name} \"{package.display}\" key {package.key}");
                foreach (var level in package.levels)
                {
                    Console.WriteLine($"    level {level.num} key {level.key} blockcount {level.blockcount} movecount {level.movecount} isHard {level.isHard} goalCol {level.goalCol} isReverse {level.isReverse}");
                    // For level 1 this prints "rows [1,0,2] [0,3,0] solution [1,2] blockType
                    // [0,1,2]".
                    Console.WriteLine($"      rows {Rows(level.level)} solution {Rows(level.solution)} blockType [{string.Join(",", level.blockType)}]");
                }
            }
        }
    }

    /// <summary>
    /// Brackets each row's bytes and joins the rows with spaces, so {{3,1}} becomes "[3,1]"; an
    /// empty outer array gives an empty string.
    /// </summary>
    static string Rows(byte[][] rows)
    {
        return string.Join(" ", Array.ConvertAll(rows, row => "[" + string.Join(",", row) + "]"));
    }
}
