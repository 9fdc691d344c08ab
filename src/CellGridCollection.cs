/*
 * Keeps CellGrid objects in a CollectionBase list and exposes typed add, insert, remove, lookup
 * and index methods over it. AddGrids adds each element of the array in order through AddGrid and
 * rejects a null array with ArgumentNullException, while null elements inside the array are added
 * as they are.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

internal sealed class CellGridCollection : CollectionBase
{
    public CellGridCollection()
    {
    }

    public CellGrid GetGrid(int index) => (CellGrid)List[index];

    public CellGrid AddGrid(CellGrid value)
    {
        List.Add(value);
        return value;
    }

    public void AddGrids(CellGrid[] values)
    {
        if (values == null)
        {
            throw new ArgumentNullException(StringTable.GetString(23796870));
        }
        foreach (CellGrid value in values)
        {
            AddGrid(value);
        }
    }

    public void RemoveGrid(CellGrid value) => List.Remove(value);

    public int IndexOfGrid(CellGrid value) => List.IndexOf(value);

    public void InsertGrid(int index, CellGrid value)
    {
        CellGrid value2 = value;
        List.Insert(index, value2);
    }

    public bool ContainsGrid(CellGrid value) => List.Contains(value);
}
