/*
 * Holds column positions for scenario rows and reads a scene's rows from the scenario table of
 * GameMaster.db, keyed by a scenario id and scene number taken from the current row.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Data;

public class Scenario : MonoBehaviour {
    private int id;
    /// <summary>
    /// sceneid and type are positions 1 and 2, shared by every row. From position 3 on, the meaning
    /// depends on the row kind, so bgsrc, char_location and talk_mess all point at position 3.
    /// </summary>
    private int sceneid = 1;
    private int type = 2;
    private int bgsrc = 3;
    private int char_location = 3;
    private int char_src = 4;
    private int char_direction = 5;
    private int char_wait= 6;
    private int char_move_location = 3;
    private int char_move_src = 4;
    private int char_move_direction = 5;
    private int char_move_moveX = 6;
    private int char_move_wait = 7;
    private int talk_mess = 3;
    private int talk_wait = 4;
    private int sw = 3;
    private static Dictionary<string, int> ca;
    /// <summary>
    /// One scenario row as strings, indexed by the position fields above.
    /// </summary>
    private List<string> sceneLine = new List<string>();
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void ReadLine(){
        SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
        // Reads sceneLine[0] (id is left at 0) as the scenario id and sceneLine[1] as the current
        // scene, and asks for the next scene. A row starting "5","2" queries id 5, scene 3. Both
        // values must already be in sceneLine, because it is cleared right after.
        string sql = "select * from scenario where id=" + sceneLine[id] + " and scene=" + (int.Parse(sceneLine[sceneid]) + 1);
        DataTable table = sqlDB.ExecuteQuery(sql);
        sceneLine.Clear();
        foreach (DataRow dr in table.Rows) {
            for(int i = 0 ; i < dr.Count - 1; i++){
                
            }
        }
    }

    void Scenario_script(string type){
        // Row kinds are chosen by the type column's text: BG, CHAR, CHAR_MOVE, TALK or WINDOW.
        switch(type){
            case "BG":
                break;
            case "CHAR":
                break;
            case "CHAR_MOVE":
                break;
            case "TALK":
                break;
            case "WINDOW":
                break;
        }
    }

    
}
