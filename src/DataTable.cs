/*
 * Keeps a simple in-memory table as a list of column names plus a list of rows, where each row
 * maps column names to values and AddRow fills a row by column position.
 */
using System.Collections.Generic;
using System;

public class DataRow : Dictionary<string, object>
{
    public DataRow ()
    {
    }
    /// <summary>
    /// Reading a column the row lacks gives null instead of throwing, and writing adds the key if
    /// absent or overwrites it, whenever the row is used through a DataRow reference.
    /// </summary>
    public object this [string column] {
        get {
            if (this.ContainsKey (column)) {
                return base [column];
            } else {
                return null;
            }
        }
        set {
            if (this.ContainsKey (column)) {
                base [column] = value;
            } else {
                this.Add (column, value);
            }
        }
    }
}

public class DataTable
{
    public DataTable ()
    {
        this.Columns = new List<string> ();
        this.Rows = new List<DataRow> ();
    }
   
    public List<string> Columns { get; set; }

    public List<DataRow> Rows { get; set; }


   
    public DataRow this [int row] {
        get {
            return this.Rows [row];
        }
    }
    
    /// <summary>
    /// Values are matched to Columns by position, so with Columns [id, name], AddRow(new object[]
    /// {1, "a"}) stores row["id"] = 1 and row["name"] = "a". A count mismatch throws before any row
    /// is added.
    /// </summary>
    public void AddRow(object[] values)
    {
        if(values.Length != this.Columns.Count)
        {
            throw new IndexOutOfRangeException("The number of values in the row must match the number of column");
        }else{
            DataRow dr = new DataRow();
            for (int i = 0; i < values.Length; i++) {
                dr[Columns[i]] = values[i];
            }
            Rows.Add(dr);
        }
    }
}
