/*
 * Loads the mission table from a tab-separated text resource into Mission objects, one per data
 * row, each holding the GameZomSetting it was built with. Four Mission properties (attack_Rate,
 * hp_rate, cash, exp) read that setting's completed-mission count on every get. Once that count
 * passes a 145-mission threshold, they return a formula instead of the stored column value, so
 * their results change as the player progresses.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class StaticMissionContent
{
    
	public Mission[] missions;
    private GameZomSetting gameSetting;
    private string fileName = GameZomSetting.RES_TEXT_ZOMBIE_MISSION;

    /// <summary>
    /// Leaves missions null; only the other constructor loads data.
    /// </summary>
    public StaticMissionContent() { }

    public StaticMissionContent(GameZomSetting gameSetting)
    {
        this.gameSetting = gameSetting;
        TextAsset asset = Resources.Load(fileName, typeof(TextAsset)) as TextAsset;
        string[] lineArray = asset.text.Split('\n');
        Debug.Log("lineArray:" + lineArray.Length);
        // With two lines or fewer nothing is parsed and missions stays null, so a table needs a
        // header and at least two more lines.
        if (lineArray.Length > 2)
        {
            List<Mission> missionList = new List<Mission>();
            // Row 0 is the header and is skipped; rows with fewer than the sixteen tab fields read
            // below are dropped silently.
            for (int i = 1; i < lineArray.Length; i++)
            {
                string lineString = lineArray[i];
                string[] itemArray = lineArray[i].Split('\t');
                // Columns are read by position in this order, so reordering the sheet's columns
                // breaks the mapping; an unparsable numeric cell throws and stops the whole load.
                if (itemArray.Length >= 16)
                {
                    Mission m = new Mission(this.gameSetting);
                    int index = 0;
                    m.scen = itemArray[index]; index++;
                    m.story = itemArray[index]; index++;
                    m.difficulty = int.Parse(itemArray[index]); index++;
                    m.missionName = itemArray[index]; index++;
                    m.missionDescription = itemArray[index]; index++;
                    m.type = itemArray[index]; index++;
                    m.recommendWeapon = itemArray[index]; index++;
                    m.scenShortcut = itemArray[index]; index++;
                    m.attack_Rate = double.Parse(itemArray[index]);index++;
                    m.hp_rate = double.Parse(itemArray[index]);index++;
                    m.zombieCashRate = double.Parse(itemArray[index]); index++;
                    m.cash = int.Parse(itemArray[index]);index++;
                    m.gold = int.Parse(itemArray[index]);index++;
                    m.reward_item_id = itemArray[index]; index++;
                    m.reward_item_num = int.Parse(itemArray[index]); index++;
                    m.exp = int.Parse(itemArray[index]); index++;
                    missionList.Add(m);
                }
            }
            this.missions = missionList.ToArray();
        }
    }
    

	/// <summary>
	/// One table row; the constructor taking a GameZomSetting is needed because the overriding
	/// getters dereference gameSetting, which the parameterless constructor leaves null.
	/// </summary>
	public class Mission
	{
    	public string scen;
    	public string story;
    	public int difficulty;
    	public string missionName;
    	public string missionDescription;
    	public string type;
    	public string recommendWeapon;
    	public string scenShortcut;

        private double _attack_Rate;
        public double attack_Rate
		{
			set{
				_attack_Rate=value;}
			get{
			    // From 145 completed missions on, the stored rate is ignored and a flat 2.5 is
			    // returned.
			    if (gameSetting.playerConfiguration.completeMissionsCount >= 145)
			    {
                    return 2.5;
			    }
				return _attack_Rate;}
		}
        private double _hp_rate;
		public double hp_rate
		{
			set{
				_hp_rate=value;}
			get{
                // From 145 completions the rate grows by 5 per extra mission: 145 gives 150, 150
                // gives 175.
                if (gameSetting.playerConfiguration.completeMissionsCount >= 145)
                {
                    return (gameSetting.playerConfiguration.completeMissionsCount - 145) * 5 + 150;
                }
				return _hp_rate;}
		}

        public double zombieCashRate;
        private int _cash;
		public int cash
		{
			set{
				_cash=value;}
			get{
                // Strictly more than 145 here, unlike the two rates: 146 completions give
                // 146*100+200 = 14800.
                if (gameSetting.playerConfiguration.completeMissionsCount > 145)
                {
                    return gameSetting.playerConfiguration.completeMissionsCount * 100 + 200;
                }
				return _cash;}
		}
        public int gold;
    	public string reward_item_id;
    	public int reward_item_num;
        private int _exp;
        public int exp
        {
            set { _exp = value; }
            get
            {
                // Also strictly above 145: 146 completions give 438 experience.
                if (gameSetting.playerConfiguration.completeMissionsCount > 145)
                {
                    return gameSetting.playerConfiguration.completeMissionsCount * 3;
                }
                return _exp;
            }
        }

        private GameZomSetting gameSetting;

        public Mission() { }

        public Mission(GameZomSetting gameSetting)
        {
            this.gameSetting = gameSetting;
        }
    }
}
