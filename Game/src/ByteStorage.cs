/*
 * Packs boolean flags into a growable byte list: flag i is bit i % 8 of byte i / 8, lowest bit
 * first, so flag 10 is bit 2 of byte 1. Reads past the end count as false and writes pad with zero
 * bytes, so callers can use any non-negative id without sizing the store first.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using ProtoBuf;
using UnityEngine;

[Serializable]
[ProtoContract]
public class ByteStorage
{

    private struct BytePosition
    {
        public int index;
        public int offset;

        public BytePosition (int index, int offset)
        {
            this.index = index;
            this.offset = offset;
        }
    }

    [ProtoMember(1)]
    private List<Byte> data;

    public ByteStorage ()
    {
        data = new List<Byte> ();
    }

    public ByteStorage (Byte[] bytes)
    {
        data = new List<Byte> (bytes);
    }

    public bool GetFlag (int index)
    {
        BytePosition bytePosition = getBytePosition (index);

        if (bytePosition.index >= data.Count)
            return false;
        
        Byte mask = (Byte)(1 << bytePosition.offset);
        return (data [bytePosition.index] & mask) != 0;
    }

    public void SetFlag (int index, bool flag)
    {
        BytePosition bytePosition = getBytePosition (index);

        // Grows with zero bytes, so setting flag 20 on an empty store adds bytes 0 to 2.
        while (bytePosition.index >= data.Count)
            data.Add (0);

        Byte mask = (Byte)(1 << bytePosition.offset);
        if (flag)
            data [bytePosition.index] = (Byte)(data [bytePosition.index] | mask);
        else
        {
            mask = (Byte)(~mask);
            data [bytePosition.index] = (Byte)(data [bytePosition.index] & mask);
        }
    }

    public byte[] GetBytes ()
    {
        // Also drops trailing zero bytes from the live list, so a store with every flag cleared
        // exports an empty array.
        while (data.Count > 0 && data [data.Count - 1] == 0)
            data.RemoveAt (data.Count - 1);
        return data.ToArray ();
    }

    public int GetTrueFlagNumber ()
    {
        int number = 0;
        int size = data.Count * 8;

        for (int i = 0; i < size; i++)
        {
            if (GetFlag (i))
                number++;
        }

        return number;
    }

    public int DifferentCount (ByteStorage another)
    {
        // Bits beyond the shorter list read as false: [0x01] against [0x01, 0x02] checks 16 bits
        // and finds 1 difference.
        int maxSize = Mathf.Max (this.data.Count, another.data.Count) * 8;
        int differentNumber = 0;

        for (int i = 0; i < maxSize; i++)
        {
            if (this.GetFlag (i) != another.GetFlag (i))
                differentNumber++;
        }

        return differentNumber;
    }

    private BytePosition getBytePosition (int index)
    {
        return new BytePosition (index / 8, index % 8);
    }

    public override string ToString ()
    {
        string str = string.Empty;
        int size = data.Count * 8;
        for (int i = 0; i < size; i++)
        {
            if (i % 8 == 0)
                str += " ";
            // Set bits print as 0 and clear bits as -, with a space before each byte.
            str += GetFlag (i) ? "0" : "-";
        }
        return str;
    }
}
