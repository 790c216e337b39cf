using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Random helpers.
/// </summary>
public static class RandFuncs {
    /// <summary>
    /// Draws wanted distinct indices out of 0..total-1 by taking them out of the pool one at a
    /// time; all of them, in random order, when wanted is total or more.
    /// </summary>
    public static int[] SampleRemove (int total, int wanted) {
        var pool = new List<int>();
        for (var i = 0; i < total; i++)
            pool.Add(i);
        var result = new int[wanted < total ? wanted : total];
        for (var n = 0; n < result.Length; n++) {
            var k = Random.Range(0, pool.Count);
            result[n] = pool[k];
            pool.RemoveAt(k);
        }
        return result;
    }
}
