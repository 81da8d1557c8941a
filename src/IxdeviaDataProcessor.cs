/*
 * Decodes little-endian values from a byte list at a cursor that every read advances. Callers
 * assign array and set the cursor with ResetTo first. Reading past the end throws
 * ArgumentOutOfRangeException from the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class IxdeviaDataProcessor
{
    int counter;
    public List<byte> array;

    public void ResetTo(int position)
    {
        counter = position;
    }

    public int ReadUnsignedInteger()
    {
        int value = array[counter++];
        value += array[counter++] * 256;
        value += array[counter++] * 256 * 256;
        value += array[counter++] * 256 * 256 * 256;
        return value;
    }

    public int ReadSignedInteger()
    {
        int value = array[counter++];
        value += array[counter++] * 256;
        value += array[counter++] * 256 * 256;
        value += (array[counter] & 127) * 256 * 256 * 256;
        // A set top bit adds int.MinValue to the low 31 bits, which gives two's complement. FF FF
        // FF FF reads as -1 here, as FF FF does in ReadSignedSmallInteger.
        if ((array[counter++] & 128) == 128) value = int.MinValue + value;
        return value;
    }

    public int ReadUnsignedSmallInteger()
    {
        int value = array[counter++];
        value += array[counter++] * 256;
        return value;
    }

    public int ReadSignedSmallInteger()
    {
        int value = array[counter++];
        value += (array[counter] & 127) * 256;
        if ((array[counter++] & 128) == 128) value = short.MinValue + value;
        return value;
    }
    public byte ReadByte()
    {
        return array[counter++];
    }
}
