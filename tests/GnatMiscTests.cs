/*
 * Checks GnatMisc helpers with xUnit: seeded draws that skip excluded values, shuffle coverage,
 * non-negative modulo, vector projections, point-to-line distance and the sign of AngleDir.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GnatMiscTests
{
    [Fact]
    public void NextExcludingDrawsFromItsOwnRandom()
    {
        // Seeding the shared random differently shows NextExcluding draws from the Random it is
        // called on; excluding 99, outside 0..9, leaves Next(10) unchanged.
        GnatMisc.random = new System.Random(1);
        Assert.Equal(new System.Random(7).Next(10), new System.Random(7).NextExcluding(10, 99));
        int first = new System.Random(7).Next(8);
        // Excluding 0 and 1 leaves 8 slots, so a seed-7 draw of k maps to k+2.
        Assert.Equal(first + 2, new System.Random(7).NextExcluding(10, new[] { 1, 0 }));
        var rand = new System.Random(3);
        Assert.Equal(new[] { 1, 2, 3, 4 }, Enumerable.Range(0, 200).Select(_ => rand.NextExcluding(5, new[] { 0 })).Distinct().OrderBy(i => i));
        Assert.All(Enumerable.Range(0, 50), _ => Assert.NotEqual(2, rand.NextExcluding(3, 2)));
    }

    [Fact]
    public void RandomPermutationCanLeaveEveryOrder()
    {
        // Three hundred shuffles of "abc" are expected to produce all 3! = 6 orders.
        var orders = Enumerable.Range(0, 300).Select(_ => string.Concat(GnatMisc.RandomPermutation("abc"))).Distinct().ToList();
        Assert.Equal(6, orders.Count);
    }

    [Fact]
    public void Helpers()
    {
        // Unlike %, which gives -1 here, mod wraps negatives into 0..4.
        Assert.Equal(4, GnatMisc.mod(-1, 5));
        Assert.Equal(2.5f, GnatMisc.mod(-2.5f, 5f));
        Assert.Contains(GnatMisc.RandomEnumValue<DayOfWeek>(), Enum.GetValues<DayOfWeek>());
        Assert.Equal(new Vector3(1, 0, 3), new Vector3(1, 2, 3).ProjectOntoPlane(Vector3.up));
        Assert.Equal(new Vector3(0, 2, 0), new Vector3(1, 2, 3).Project(Vector3.up));
        Assert.Equal(2f, GnatMisc.DistanceFromLine(Vector3.zero, Vector3.forward, new Vector3(2, 0, 5)));
        Assert.Equal(1f, GnatMisc.AngleDir(Vector3.forward, new Vector3(1, 0, 0), Vector3.up));
        Assert.Equal(-1f, GnatMisc.AngleDir(Vector3.forward, new Vector3(-1, 0, 0), Vector3.up));
        Assert.Equal(0f, GnatMisc.AngleDir(Vector3.forward, Vector3.forward, Vector3.up));
    }
}
