/*
 * Converts a fixed set of six data types to and from the protobuf wire format by overriding the
 * protobuf-net TypeModel hooks, with no reflection. GetKeyImpl turns a type into its position in
 * knownTypes, and Serialize and Deserialize use that key to dispatch to the typed Write and Read
 * overloads. The types nest: Root holds Options, Resume and Packagesets, a Packageset holds
 * Packages, and a Package holds Levels. Each nested message is written as a length-prefixed
 * sub-item and read back inside a matching StartSubItem/EndSubItem pair, so the Write and Read
 * overloads recurse through that tree. Every type carries a string key under field number 100.
 */
using ProtoBuf.Meta;
using Data;
using System.Collections.Generic;

/// <summary>
/// Holds no instance state, so one instance can serve every call. All per-call state lives in the
/// ProtoWriter or ProtoReader passed in.
/// </summary>
public sealed class DataBuilder : TypeModel
{
    public DataBuilder()
    {
    }

    /// <summary>
    /// The index of each type in this array is its model key, and the case numbers in Serialize and
    /// Deserialize depend on that order. Level is 0 and Root is 5. Reordering the array, or adding
    /// a type without a matching case in both switches, sends values to the wrong Write or Read
    /// overload.
    /// </summary>
    static readonly System.Type[] knownTypes = new System.Type[]
    {
        typeof(global::Data.Level),
        typeof(global::Data.Options),
        typeof(global::Data.Package),
        typeof(global::Data.Packageset),
        typeof(global::Data.Resume),
        typeof(global::Data.Root)
    };
    /// <summary>
    /// Writes a Level's fields in ascending field-number order. Ints equal to zero and null
    /// references are left out entirely. A reader that meets no header for such a field leaves it
    /// at its default, so zero and null still come back as zero and null.
    /// </summary>
    static void Write(Level obj, ProtoBuf.ProtoWriter writer)
    {
            // Only the exact Level type is accepted, because the fields of a derived type would
            // silently be dropped. A subclass instance makes ThrowUnexpectedSubtype raise instead.
            if (obj.GetType() != typeof(global::Data.Level)) ThrowUnexpectedSubtype(typeof(global::Data.Level), obj.GetType());
    {
        var tmp = obj.num;
        // Proto3-style default omission: a num of 0 produces no bytes at all, which keeps empty
        // levels compact.
        if(tmp != default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
        }
    }
    {
        var tmp = obj.level;
        // Each byte array becomes its own field-2 record. Null entries are skipped, so an array
        // such as [a, null, b] reads back as [a, b] with two elements, and positions can shift.
        if(tmp != null) { foreach( var oneval in tmp) {
            if (oneval != null) { 
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteBytes(oneval, writer);
            }}}
    }
    {
        var tmp = obj.blockcount;
        if(tmp != default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
        }
    }
    {
        var tmp = obj.movecount;
        if(tmp != default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
        }
    }
    {
        var tmp = obj.solution;
        // solution uses the same one-record-per-element scheme as level. Null entries are skipped
        // here too, so solution and level lengths do not necessarily match after a round trip.
        if(tmp != null) { foreach( var oneval in tmp) {
            if (oneval != null) { 
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteBytes(oneval, writer);
            }}}
    }
    {
        var tmp = obj.isHard;
        if(tmp != default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
        }
    }
    {
        var tmp = obj.blockType;
        // blockType is written unpacked, with one field-7 header and one varint per element. The
        // Read side accepts this form and also the packed form.
        if(tmp != null) { foreach( var oneval in tmp) {
            // Negative values written through WriteInt32 as varints take ten bytes each on the
            // wire.
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(oneval, writer);
        }}
    }
    {
        var tmp = obj.goalCol;
        if(tmp != default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
        }
    }
    {
        var tmp = obj.isReverse;
        if(tmp != default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
        }
    }
    {
        var tmp = obj.key;
        if(tmp != null) { 
            // Field 100 is the key string. The same number is used in every message type here, and
            // it is written last because it has the highest number.
            ProtoBuf.ProtoWriter.WriteFieldHeader(100, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmp, writer);
        }
    }
    }

    /// <summary>
    /// Reads Level fields until ReadFieldHeader returns zero or less, which marks the end of the
    /// current sub-item or stream. When obj is null, an instance is created on the first header and
    /// registered with NoteObject. A non-null obj is updated in place: scalars are overwritten and
    /// arrays are appended to, following protobuf merge rules.
    /// </summary>
    static Level Read(Level obj, ProtoBuf.ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
                switch (num) {
                    // Every case repeats this lazy creation, because any field can arrive first
                    // and obj must exist before it is assigned.
                    case 1: if (obj == null) { obj = new global::Data.Level(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                            obj.num = reader.ReadInt32();
                            continue;
                    case 2: if (obj == null) { obj = new global::Data.Level(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                            {var tmp = obj.level;
                            // length first holds the field number used to detect further field-2
                            // records, and later holds the combined array size.
                            int length;
                           var newArray = new System.Collections.Generic.List<byte[]> ();
                            length = reader.FieldNumber;    // track which *field* we are doing so we can see if we want to keep going
                                                            // if we need to keep going, we need to repeat the setter, so we use a <length> /
                                                            // <otherval> sequence to catch the data through
                            do { newArray.Add(ProtoBuf.ProtoReader.AppendBytes (null, reader)); } while (reader.TryReadFieldHeader(length));
                            // Repeated records append to any existing array rather than replace
                            // it. For example, an existing level of 2 entries plus 3 newly read
                            // entries gives a 5-element array with the old entries first. Field-2
                            // records separated by other fields also accumulate this way.
                            int oldLength = tmp == null ? 0 : tmp.Length;
                            length = oldLength + newArray.Count;
                            var buffer = new byte[length][];
                            if(oldLength != 0)
                                tmp.CopyTo(buffer, 0);
                            newArray.CopyTo(buffer, oldLength);
                            tmp = buffer;
                            // buffer was just allocated, so tmp is never null at this point and
                            // the assignment always happens.
                            if(tmp != null) { obj.level = tmp; }}
                            continue;
                    case 3: if (obj == null) { obj = new global::Data.Level(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                            obj.blockcount = reader.ReadInt32();
                            continue;
                    case 4: if (obj == null) { obj = new global::Data.Level(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                            obj.movecount = reader.ReadInt32();
                            continue;
                    case 5: if (obj == null) { obj = new global::Data.Level(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                            {var tmp = obj.solution;
                            int length;
                           var newArray = new System.Collections.Generic.List<byte[]> ();
                            length = reader.FieldNumber;    // track which *field* we are doing so we can see if we want to keep going
                                                            // if we need to keep going, we need to repeat the setter, so we use a <length> /
                                                            // <otherval> sequence to catch the data through
                            do { newArray.Add(ProtoBuf.ProtoReader.AppendBytes (null, reader)); } while (reader.TryReadFieldHeader(length));
                            int oldLength = tmp == null ? 0 : tmp.Length;
                            length = oldLength + newArray.Count;
                            var buffer = new byte[length][];
                            if(oldLength != 0)
                                tmp.CopyTo(buffer, 0);
                            newArray.CopyTo(buffer, oldLength);
                            tmp = buffer;
                            if(tmp != null) { obj.solution = tmp; }}
                            continue;
                    case 6: if (obj == null) { obj = new global::Data.Level(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                            obj.isHard = reader.ReadInt32();
                            continue;
                    case 7: if (obj == null) { obj = new global::Data.Level(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                            {var tmp = obj.blockType;
                           // Gathers the ints from this field occurrence before they are merged
                           // with any existing blockType array.
                           var newArray = new System.Collections.Generic.List<int> ();
                           int length;
                           // A length-delimited wire type means the ints are packed in one block.
                           // Varints are read until HasSubValue reports the block is used up, then
                           // EndSubItem checks that the reader is at the block's end.
                           if(reader.WireType == ProtoBuf.WireType.String) {      // i.e. array of packed elements
                               ProtoBuf.SubItemToken subItemToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                               while(ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader)) { newArray.Add(reader.ReadInt32()); } ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
                           } else { // individual elements repeatedly
                                    // In the unpacked form each element has its own header, so the
                                    // loop keeps reading while the next header is field 7 again.
                                    length = reader.FieldNumber;    // track which *field* we are doing so we can see if we want to keep going
                                                                    // if we need to keep going, we need to repeat the setter, so we use a <length> /
                                                                    // <otherval> sequence to catch the data through
                               do {newArray.Add(reader.ReadInt32()); } while (reader.TryReadFieldHeader(length));}
                            // Same append rule as the byte arrays. An existing [1, 2] merged with
                            // a packed block holding 3 and 4 becomes [1, 2, 3, 4].
                            int oldLength = tmp == null ? 0 : tmp.Length;
                            length = oldLength + newArray.Count;
                            var buffer = new int[length];
                            if(oldLength != 0)
                                tmp.CopyTo(buffer, 0);
                            newArray.CopyTo(buffer, oldLength);
                            tmp = buffer;
                            if(tmp != null) { obj.blockType = tmp; }}
                            continue;
                    case 8: if (obj == null) { obj = new global::Data.Level(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                            obj.goalCol = reader.ReadInt32();
                            continue;
                    case 9: if (obj == null) { obj = new global::Data.Level(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                            obj.isReverse = reader.ReadInt32();
                            continue;
                    case 100: if (obj == null) { obj = new global::Data.Level(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                            obj.key = reader.ReadString();
                            // Unknown field numbers are skipped, so data that carries extra fields
                            // still loads. The break leaves only the switch, so the while loop
                            // goes on to the next header.
                            continue; default: { if (obj == null) { obj = new global::Data.Level(); ProtoBuf.ProtoReader.NoteObject(obj, reader); } reader.SkipField(); } break;}
        }
        // An empty message, with no headers at all, still yields a fresh default Level, so Read
        // never returns null.
        if (obj == null) { obj = new global::Data.Level(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Options carries only the key string. A null key writes nothing, which gives a zero-length
    /// sub-item when Options is nested in Root.
    /// </summary>
    static void Write(Options obj, ProtoBuf.ProtoWriter writer)
    {
            if (obj.GetType() != typeof(global::Data.Options)) ThrowUnexpectedSubtype(typeof(global::Data.Options), obj.GetType());
    {
        var tmp = obj.key;
        if(tmp != null) { 
            ProtoBuf.ProtoWriter.WriteFieldHeader(100, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmp, writer);
        }
    }
    }

    /// <summary>
    /// Reads the Options key into obj, or into a new instance when obj is null, and skips every
    /// other field.
    /// </summary>
    static Options Read(Options obj, ProtoBuf.ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
                switch (num) {
                    case 100: if (obj == null) { obj = new global::Data.Options(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                            obj.key = reader.ReadString();
                            continue; default: { if (obj == null) { obj = new global::Data.Options(); ProtoBuf.ProtoReader.NoteObject(obj, reader); } reader.SkipField(); } break;}
        }
        if (obj == null) { obj = new global::Data.Options(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes a Package's scalar fields, then each non-null Level as a nested sub-message under
    /// field 50, then the key.
    /// </summary>
    static void Write(Package obj, ProtoBuf.ProtoWriter writer)
    {
            if (obj.GetType() != typeof(global::Data.Package)) ThrowUnexpectedSubtype(typeof(global::Data.Package), obj.GetType());
    {
        var tmp = obj.num;
        if(tmp != default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
        }
    }
    {
        var tmp = obj.name;
        if(tmp != null) { 
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmp, writer);
        }
    }
    {
        var tmp = obj.display;
        if(tmp != null) { 
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmp, writer);
        }
    }
    {
        var tmp = obj.levels;
        if(tmp != null) { foreach( var oneval in tmp) {
            if (oneval != null) { 
                ProtoBuf.ProtoWriter.WriteFieldHeader(50, ProtoBuf.WireType.String, writer);
                // StartSubItem and EndSubItem bracket the nested Write so the writer can emit the
                // length prefix that the reader uses to find the Level's end. The calls must stay
                // paired around Write.
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(oneval, writer);
                // Overload resolution picks Write(Level, ...), which recurses into the Level
                // layout shown above.
                Write(oneval, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }}}
    }
    {
        var tmp = obj.key;
        if(tmp != null) { 
            ProtoBuf.ProtoWriter.WriteFieldHeader(100, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmp, writer);
        }
    }
    }

    /// <summary>
    /// Reads a Package. Levels arriving under field 50 are decoded one sub-item at a time and
    /// appended to any existing levels array.
    /// </summary>
    static Package Read(Package obj, ProtoBuf.ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
                switch (num) {
                    case 1: if (obj == null) { obj = new global::Data.Package(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                            obj.num = reader.ReadInt32();
                            continue;
                    case 2: if (obj == null) { obj = new global::Data.Package(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                            obj.name = reader.ReadString();
                            continue;
                    case 3: if (obj == null) { obj = new global::Data.Package(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                            obj.display = reader.ReadString();
                            continue;
                    case 50: if (obj == null) { obj = new global::Data.Package(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                            {var tmp = obj.levels;
                           var newArray = new System.Collections.Generic.List<Data.Level> ();
                           int length;
                               length = reader.FieldNumber;    // track which *field* we are doing so we can see if we want to keep going
                                                               // if we need to keep going, we need to repeat the setter, so we use a <length> /
                                                               // <otherval> sequence to catch the data through
                               do { ProtoBuf.SubItemToken subItemToken = ProtoBuf.ProtoReader.StartSubItem(reader); 
                                    // Read is passed null, so every element becomes a new Level
                                    // object, and incoming data is never merged into an existing
                                    // element.
                                    newArray.Add(Read((global::Data.Level)null, reader)); 
                                    ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);} while (reader.TryReadFieldHeader(length));
                            // Existing levels are kept in front: a Package with 3 levels that
                            // reads 2 more records ends with 5.
                            int oldLength = tmp == null ? 0 : tmp.Length;
                            length = oldLength + newArray.Count;
                            var buffer = new global::Data.Level[length];
                            if(oldLength != 0)
                                tmp.CopyTo(buffer, 0);
                            newArray.CopyTo(buffer, oldLength);
                            tmp = buffer;
                            if(tmp != null) { obj.levels = tmp; }}
                            continue;
                    case 100: if (obj == null) { obj = new global::Data.Package(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                            obj.key = reader.ReadString();
                            continue; default: { if (obj == null) { obj = new global::Data.Package(); ProtoBuf.ProtoReader.NoteObject(obj, reader); } reader.SkipField(); } break;}
        }
        if (obj == null) { obj = new global::Data.Package(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes a Packageset: scalars, then a float time limit, then each non-null Package nested
    /// under field 50, then the key.
    /// </summary>
    static void Write(Packageset obj, ProtoBuf.ProtoWriter writer)
    {
            if (obj.GetType() != typeof(global::Data.Packageset)) ThrowUnexpectedSubtype(typeof(global::Data.Packageset), obj.GetType());
    {
        var tmp = obj.num;
        if(tmp != default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
        }
    }
    {
        var tmp = obj.name;
        if(tmp != null) { 
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmp, writer);
        }
    }
    {
        var tmp = obj.display;
        if(tmp != null) { 
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmp, writer);
        }
    }
    {
        var tmp = obj.interval;
        if(tmp != default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
        }
    }
    {
        var tmp = obj.timeLimit;
        // A timeLimit of 0 (or -0, which compares equal) is omitted. Any other value, including
        // NaN, is written as a fixed four-byte float.
        if(tmp != default(float)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmp, writer);
        }
    }
    {
        var tmp = obj.packages;
        if(tmp != null) { foreach( var oneval in tmp) {
            if (oneval != null) { 
                ProtoBuf.ProtoWriter.WriteFieldHeader(50, ProtoBuf.WireType.String, writer);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(oneval, writer);
                Write(oneval, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }}}
    }
    {
        var tmp = obj.key;
        if(tmp != null) { 
            ProtoBuf.ProtoWriter.WriteFieldHeader(100, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmp, writer);
        }
    }
    }

    /// <summary>
    /// Reads a Packageset, merging scalars into obj and appending Packages decoded from field-50
    /// sub-items.
    /// </summary>
    static Packageset Read(Packageset obj, ProtoBuf.ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
                switch (num) {
                    case 1: if (obj == null) { obj = new global::Data.Packageset(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                            obj.num = reader.ReadInt32();
                            continue;
                    case 2: if (obj == null) { obj = new global::Data.Packageset(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                            obj.name = reader.ReadString();
                            continue;
                    case 3: if (obj == null) { obj = new global::Data.Packageset(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                            obj.display = reader.ReadString();
                            continue;
                    case 4: if (obj == null) { obj = new global::Data.Packageset(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                            obj.interval = reader.ReadInt32();
                            continue;
                    case 5: if (obj == null) { obj = new global::Data.Packageset(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                            // ReadSingle reads the fixed four bytes that WriteSingle produced for
                            // field 5.
                            obj.timeLimit = reader.ReadSingle();
                            continue;
                    case 50: if (obj == null) { obj = new global::Data.Packageset(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                            {var tmp = obj.packages;
                           var newArray = new System.Collections.Generic.List<Data.Package> ();
                           int length;
                               length = reader.FieldNumber;    // track which *field* we are doing so we can see if we want to keep going
                                                               // if we need to keep going, we need to repeat the setter, so we use a <length> /
                                                               // <otherval> sequence to catch the data through
                               do { ProtoBuf.SubItemToken subItemToken = ProtoBuf.ProtoReader.StartSubItem(reader); 
                                    // Each Package is read into a new instance. Its own Read in
                                    // turn collects the nested Levels before EndSubItem closes
                                    // this element.
                                    newArray.Add(Read((global::Data.Package)null, reader)); 
                                    ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);} while (reader.TryReadFieldHeader(length));
                            // Appends to any existing packages array, in the same way as levels
                            // inside a Package.
                            int oldLength = tmp == null ? 0 : tmp.Length;
                            length = oldLength + newArray.Count;
                            var buffer = new global::Data.Package[length];
                            if(oldLength != 0)
                                tmp.CopyTo(buffer, 0);
                            newArray.CopyTo(buffer, oldLength);
                            tmp = buffer;
                            if(tmp != null) { obj.packages = tmp; }}
                            continue;
                    case 100: if (obj == null) { obj = new global::Data.Packageset(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                            obj.key = reader.ReadString();
                            continue; default: { if (obj == null) { obj = new global::Data.Packageset(); ProtoBuf.ProtoReader.NoteObject(obj, reader); } reader.SkipField(); } break;}
        }
        if (obj == null) { obj = new global::Data.Packageset(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Resume, like Options, carries only the key string under field 100.
    /// </summary>
    static void Write(Resume obj, ProtoBuf.ProtoWriter writer)
    {
            if (obj.GetType() != typeof(global::Data.Resume)) ThrowUnexpectedSubtype(typeof(global::Data.Resume), obj.GetType());
    {
        var tmp = obj.key;
        if(tmp != null) { 
            ProtoBuf.ProtoWriter.WriteFieldHeader(100, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmp, writer);
        }
    }
    }

    /// <summary>
    /// Reads the Resume key into obj, or into a new instance when obj is null, and skips every
    /// other field.
    /// </summary>
    static Resume Read(Resume obj, ProtoBuf.ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
                switch (num) {
                    case 100: if (obj == null) { obj = new global::Data.Resume(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                            obj.key = reader.ReadString();
                            continue; default: { if (obj == null) { obj = new global::Data.Resume(); ProtoBuf.ProtoReader.NoteObject(obj, reader); } reader.SkipField(); } break;}
        }
        if (obj == null) { obj = new global::Data.Resume(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes a Root: optional Options under field 1, optional Resume under field 2, then each
    /// non-null Packageset under field 10, each as a length-prefixed sub-item.
    /// </summary>
    static void Write(Root obj, ProtoBuf.ProtoWriter writer)
    {
            if (obj.GetType() != typeof(global::Data.Root)) ThrowUnexpectedSubtype(typeof(global::Data.Root), obj.GetType());
    {
        var tmp = obj.options;
        if (tmp != null) { 
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(tmp, writer);
            // Resolves to Write(Options, ...). The sub-item is still emitted when the nested
            // message has no fields, so the reader recreates an empty Options.
            Write(tmp, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
    }
    {
        var tmp = obj.resume;
        if (tmp != null) { 
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(tmp, writer);
            Write(tmp, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
    }
    {
        var tmp = obj.packagesets;
        if(tmp != null) { foreach( var oneval in tmp) {
            if (oneval != null) { 
                ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.String, writer);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(oneval, writer);
                Write(oneval, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }}}
    }
    }

    /// <summary>
    /// Reads a Root. Options and Resume are single nested messages, and Packagesets are a repeated
    /// list that is appended to.
    /// </summary>
    static Root Read(Root obj, ProtoBuf.ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
                switch (num) {
                    case 1: if (obj == null) { obj = new global::Data.Root(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                            {var tmp = obj.options;
                                ProtoBuf.SubItemToken subItemToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                                // The existing options object, possibly null, is passed in. A
                                // second field-1 record therefore merges into the same Options
                                // instance rather than replacing it.
                                var tmp2 = Read(tmp, reader);
                                ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
                                tmp = tmp2;
                            // Read returns a non-null object in every path, so options is always
                            // set once field 1 has been seen.
                            if(tmp != null) { obj.options = tmp; }}
                            continue;
                    case 2: if (obj == null) { obj = new global::Data.Root(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                            {var tmp = obj.resume;
                                ProtoBuf.SubItemToken subItemToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                                // Same merge behaviour for Resume: a Resume that already exists is
                                // updated in place.
                                var tmp2 = Read(tmp, reader);
                                ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
                                tmp = tmp2;
                            if(tmp != null) { obj.resume = tmp; }}
                            continue;
                    case 10: if (obj == null) { obj = new global::Data.Root(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                            {var tmp = obj.packagesets;
                           var newArray = new System.Collections.Generic.List<Data.Packageset> ();
                           int length;
                               // Keeps reading Packageset sub-items while the next header is field
                               // 10 again. A different header ends the run and is handled by the
                               // outer loop.
                               length = reader.FieldNumber;    // track which *field* we are doing so we can see if we want to keep going
                                                               // if we need to keep going, we need to repeat the setter, so we use a <length> /
                                                               // <otherval> sequence to catch the data through
                               do { ProtoBuf.SubItemToken subItemToken = ProtoBuf.ProtoReader.StartSubItem(reader); 
                                    newArray.Add(Read((global::Data.Packageset)null, reader)); 
                                    ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);} while (reader.TryReadFieldHeader(length));
                            // New Packagesets are placed after any already present, so field-10
                            // records split by other fields still end up in one array in stream
                            // order.
                            int oldLength = tmp == null ? 0 : tmp.Length;
                            length = oldLength + newArray.Count;
                            var buffer = new global::Data.Packageset[length];
                            if(oldLength != 0)
                                tmp.CopyTo(buffer, 0);
                            newArray.CopyTo(buffer, oldLength);
                            tmp = buffer;
                            if(tmp != null) { obj.packagesets = tmp; }}
                            continue; default: { if (obj == null) { obj = new global::Data.Root(); ProtoBuf.ProtoReader.NoteObject(obj, reader); } reader.SkipField(); } break;}
        }
        if (obj == null) { obj = new global::Data.Root(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// Maps a type to its model key by position in knownTypes. For example, typeof(Package) gives
    /// 2, and a type that is not listed gives -1.
    /// </summary>
    protected override int GetKeyImpl(System.Type type)
    {
        return System.Array.IndexOf(knownTypes, type);
    }

    /// <summary>
    /// Dispatches on the key from GetKeyImpl, casting value to the matching type. A key with no
    /// case writes nothing.
    /// </summary>
    protected override void Serialize(int key, object value, ProtoBuf.ProtoWriter dest) {
        switch(key) {
            case 0: Write((Level)value, dest); return;
            case 1: Write((Options)value, dest); return;
            case 2: Write((Package)value, dest); return;
            case 3: Write((Packageset)value, dest); return;
            case 4: Write((Resume)value, dest); return;
            case 5: Write((Root)value, dest); return;
        }
        return;
    }

    /// <summary>
    /// value is either null, which makes Read create a new object, or an existing instance of the
    /// keyed type, which Read merges into. A key with no case returns null without reading
    /// anything.
    /// </summary>
    protected override object Deserialize(int key, object value, ProtoBuf.ProtoReader source) {
        switch(key) {
            case 0: return Read((Level)value, source);
            case 1: return Read((Options)value, source);
            case 2: return Read((Package)value, source);
            case 3: return Read((Packageset)value, source);
            case 4: return Read((Resume)value, source);
            case 5: return Read((Root)value, source);
        }
        return null;
    }
}
