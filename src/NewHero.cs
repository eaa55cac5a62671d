/*
 * Runs the hire-a-hero button. Heroes are unlocked in id order by setting their Lv to 1, and the
 * price of the next hire comes from a fixed table indexed by the highest hired id. Start reads
 * that id from GameMaster.db into HeroCount and labels the button. Update disables the button each
 * frame while General.Money is below the price. addNewHero charges the price, unlocks the next id,
 * saves, reloads the hero scene and grants achievements at set hired counts.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Numerics;
public class NewHero : MonoBehaviour {
    /// <summary>
    /// Highest hired hero id. Update prices the next hire from it, and addNewHero raises it by one
    /// after a successful hire.
    /// </summary>
    int HeroCount;

	void Start () {

        SqliteDatabase sqliteDB = new SqliteDatabase("GameMaster.db");
        string sql = "SELECT Max(id) AS last FROM Hero WHERE Lv>0;";
        // Stays 0 if the query returns no rows, which would price the hire at prices[0].
        int lastId = 0;
        DataTable resultrecord = sqliteDB.ExecuteQuery(sql);
        foreach (DataRow record in resultrecord.Rows)
        {
            lastId = (int)record["last"];
        }
        HeroCount = lastId;

        // The price table holds 63 entries, indices 0 to 62, so id 63 means every hero is hired.
        // Deactivating the object also stops Update, which would otherwise call HeroPrise(63) past
        // the end of the table.
        if (lastId == 63)
        {
            gameObject.SetActive(false);
        }
        else {
            BigInteger price = HeroPrise(lastId);
            gameObject.transform.FindChild("Text").GetComponent<Text>().text = "Hire a new Hero- " + General.StringFormat(price) + "G";
        }
	}

    void Update()
    {

        if (General.Money < HeroPrise(HeroCount))
        {
            gameObject.GetComponent<Button>().interactable = false;
        }
        else {
            gameObject.GetComponent<Button>().interactable = true;
        }
    }

public void addNewHero() {

        // Read again from the database on each click instead of taken from HeroCount, so the hired
        // id and the charge follow the stored rows.
        int id = 1;
        SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
        string sql = "select max(id) as id from Hero where Lv>0";
        DataTable resultrecord = sqlDB.ExecuteQuery(sql);
        foreach(DataRow record in resultrecord.Rows){

            id = (int)record["id"];

        }

        // Example: with heroes 1 to 5 hired, id is 5, the charge is prices[5] = 1310, and the
        // update below sets Lv=1 on hero 6.
        if (General.Money >= HeroPrise(id))
        {
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_dungeonopen");
            HeroCount++;




            sql = "update Hero set Lv=1 where id=" + (id + 1);
            sqlDB.ExecuteQuery(sql);



            BigInteger price = HeroPrise(id);
            gameObject.transform.FindChild("Text").GetComponent<Text>().text = "Hire a new Hero- " + General.StringFormat(price) + "G";
            General.AddMoney(-price);
            General.SavePrefs();
            // The scene reload comes after the database update and the money save, so the reloaded
            // Start reads the new highest id and labels the next price.
            SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("hero", 0.0f);
            sql = "SELECT Count(Hero.Lv) AS ct FROM Hero WHERE (((Hero.Lv)>0))";
            DataTable resultrecord2 = sqlDB.ExecuteQuery(sql);
            int hiredCount = 0;
            // The thresholds pair index-for-index with the achievement ids, so
            // both arrays must keep the same length and order.
            int[] thresholds = { 2, 10, 30, 62 };//get achievement for someone
            int[] achievementIds = { 1, 2, 3, 4 };
            foreach (DataRow record in resultrecord2.Rows)
            {
                hiredCount = (int)record["ct"];

            }


            // Matching uses equality, so each achievement fires only on the hire that brings the
            // count exactly to its threshold; for example, the hire that makes the count 10 grants
            // achievement 2.
            for (int i = 0; i < thresholds.Length; i++)
            {
                if (hiredCount == thresholds[i])
                {
                    General.achievement(achievementIds[i]);
                }
            }
		}
		
}
//HERO PRISE
	private BigInteger HeroPrise(int id)
    {
        // Prices are BigInteger because later entries pass the int range, for example
        // 925772000000000.
        //30万勇者価格
        BigInteger[] prices = { 0, 200, 320, 512, 819, 1310, 2796, 4474, 7158, 11453, 18325, 29320, 46912,
            75059,
            120094,
            192150,
            307440,
            491904,
            787046,
            1259274,
            2014838,
            3223741,
            5157986,
            8252778,
            13204445,
            21127112,
            33803379,
            54085406,
            86536650,
            138458640,
            221533824,
            354454118,
            567126589,
            907402542,
            1423874041,
            2296571034,
            3704146830,
            5974430371,
            9636178018,
            15542222610,
            25068100984,
            40432420942,
            65213582165,
            105183000000,
            169650000000,
            273630000000,
            441338000000,
            711835000000,
            1148120000000,
            1851810000000,
            2986790000000,
            4817400000000,
            7770000000000,
            12532300000000,
            20213300000000,
            32602100000000,
            52584100000000,
            84813100000000,
            136795000000000,
            220638000000000,
            355867000000000,
            573979000000000,
            925772000000000
        };
        
        // The id must stay between 0 and the last index of prices or this throws; index 0 is
        // free.
        return prices[id];
    }
}
