/*
 * Random integers from one shared generator, or new clock-seeded generators.
 */
using UnityEngine;
using System;
using Random = System.Random;

/// <summary>
/// 랜덤 엔진
/// </summary>
public sealed class iRandom
{
    private static readonly Random s_random = new Random();

    public static Random Random()
    {
        return new Random((Int32)DateTime.Now.Ticks);
    }

    public static Int32 Range(Int32 start, Int32 end)
    {
        // end is exclusive: Range(1, 4) returns 1, 2 or 3.
        return s_random.Next(start, end);
    }
}
