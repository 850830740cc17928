/*
 * Round-trips the Data types through DataBuilder in memory and compares the results field by
 * field. Save and Load use a fresh DataBuilder and MemoryStream on every call. The Make helpers
 * fill every field, so strict equivalence fails if any field is lost. The remaining tests cover
 * merging into existing objects, packed arrays, unknown fields, rejected subclasses and omitted
 * zero or null values.
 */
using System;
using System.IO;
using Data;
using Xunit;

public class DataBuilderTests
{
    /// <summary>
    /// A Level subtype that exists only so the builder has something to reject.
    /// </summary>
    class DerivedLevel : Level
    {
    }

    static byte[] Save(object obj)
    {
        var stream = new MemoryStream();
        new DataBuilder().Serialize(stream, obj);
        return stream.ToArray();
    }

    /// <summary>
    /// With existing left null, Deserialize creates a new T; otherwise the test at 235 expects the
    /// same instance to be filled and returned.
    /// </summary>
    static T Load<T>(byte[] bytes, T existing = null) where T : class
    {
        return (T)new DataBuilder().Deserialize(new MemoryStream(bytes), existing, typeof(T));
    }

    /// <summary>
    /// Every field is nonzero and key varies with num, so a dropped field or swapped level shows up
    /// in strict comparison.
    /// </summary>
    static Level MakeLevel(int num)
    {
        return new Level
        {
            num = num,
            level = new[] { new byte[] { 1, 2, 3 }, new byte[] { 0, 4 } },
            blockcount = 5,
            movecount = 12,
            solution = new[] { new byte[] { 7, 8 } },
            isHard = 1,
            blockType = new[] { 0, 3, 0, 2 },
            goalCol = 4,
            isReverse = 1,
            key = "level" + num
        };
    }

    static Package MakePackage(int num)
    {
        return new Package { num = num, name = "p" + num, display = "Package " + num, levels = new[] { MakeLevel(1), MakeLevel(2) }, key = "pk" + num };
    }

    static Packageset MakePackageset(int num)
    {
        return new Packageset
        {
            num = num,
            name = "s" + num,
            display = "Set " + num,
            interval = 30,
            timeLimit = 90.25f,
            packages = new[] { MakePackage(1), MakePackage(2) },
            key = "sk" + num
        };
    }

    [Fact]
    public void SavesAndLoadsAWholeRoot()
    {
        var root = new Root
        {
            options = new Options { key = "opt" },
            resume = new Resume { key = "res" },
            packagesets = new[] { MakePackageset(1), MakePackageset(2) }
        };

        var loaded = Load<Root>(Save(root));

        Assert.Equivalent(root, loaded, strict: true);
    }

    [Fact]
    public void SavesAndLoadsEachTypeAsItsOwnMessage()
    {
        Assert.Equivalent(MakeLevel(3), Load<Level>(Save(MakeLevel(3))), strict: true);
        Assert.Equivalent(MakePackage(3), Load<Package>(Save(MakePackage(3))), strict: true);
        Assert.Equivalent(MakePackageset(3), Load<Packageset>(Save(MakePackageset(3))), strict: true);
        Assert.Equal("opt", Load<Options>(Save(new Options { key = "opt" })).key);
        Assert.Equal("res", Load<Resume>(Save(new Resume { key = "res" })).key);
    }

    [Fact]
    public void LoadsIntoAnExistingObjectInPlace()
    {
        var old = new[] { MakeLevel(1), MakeLevel(2) };
        var package = new Package { num = 9, name = "old", levels = old };
        // The saved Package has num 0, which is omitted, so the old 9 survives; its three levels
        // follow the two old ones.
        var saved = Save(new Package { name = "new", levels = new[] { MakeLevel(3), MakeLevel(4), MakeLevel(5) } });

        var loaded = Load(saved, package);

        Assert.Same(package, loaded);
        Assert.Equal(9, loaded.num);
        Assert.Equal("new", loaded.name);
        // Levels 1 and 2 come from the old array and 3, 4 and 5 from the message, so arrays are
        // appended rather than replaced.
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, Array.ConvertAll(loaded.levels, l => l.num));
        Assert.Same(old[0], loaded.levels[0]);

        var options = new Options { key = "old" };
        // The nested Options message is merged into the existing instance instead of a new object
        // being assigned.
        var root = Load(Save(new Root { options = new Options { key = "new" } }), new Root { options = options });
        Assert.Same(options, root.options);
        Assert.Equal("new", options.key);
    }

    [Fact]
    public void LoadsPackedBlockTypesAndSkipsUnknownFields()
    {
        // field 7 packed: 0, 5, 300; field 20 varint 7 (unknown); field 1: 3
        var bytes = new byte[] { 0x3A, 0x04, 0x00, 0x05, 0xAC, 0x02, 0xA0, 0x01, 0x07, 0x08, 0x03 };

        var level = Load<Level>(bytes);

        Assert.Equal(new[] { 0, 5, 300 }, level.blockType);
        Assert.Equal(3, level.num);
    }

    [Fact]
    public void RefusesTypesItDoesNotList()
    {
        var package = new Package { levels = new Level[] { new DerivedLevel() } };

        // A subtype inside an array and a subtype saved at top level both throw
        // InvalidOperationException.
        var inside = Assert.Throws<InvalidOperationException>(() => Save(package));
        Assert.Contains("Unexpected sub-type", inside.Message);
        Assert.Throws<InvalidOperationException>(() => Save(new DerivedLevel()));
    }

    [Fact]
    public void LeavesOutZerosAndNullEntries()
    {
        // A Level with only default values writes zero bytes.
        Assert.Empty(Save(new Level()));

        // The null middle entry is skipped, so the loaded array holds two levels, numbered 1 and
        // 3.
        var package = Load<Package>(Save(new Package { levels = new[] { MakeLevel(1), null, MakeLevel(3) } }));
        Assert.Equal(new[] { 1, 3 }, Array.ConvertAll(package.levels, l => l.num));

        var level = Load<Level>(Save(new Level { level = new[] { new byte[] { 1 }, null, new byte[] { 3 } } }));
        Assert.Equal(new[] { new byte[] { 1 }, new byte[] { 3 } }, level.level);
    }
}
