/*
 * Keeps one static, process-wide table from text keys to display strings for a single game
 * language, and answers key lookups from it. InitText empties the table and refills it from
 * literal entries for the language held in CurLanguage; at most one of three hard-coded branches
 * runs. The two GetLocalizeTextByKey overloads then read that table. On a miss, one returns a
 * caller-supplied fallback and the other returns an empty string. All state is static, so every
 * caller shares the same table and the same current language. The required order is: set
 * CurLanguage, call InitText, then look texts up; switching language means repeating the first two
 * steps.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every member on the load and lookup path is static, so callers reach it through the type name
/// and never need an instance. The table it fills lives as long as the process.
/// </summary>
public class LocalizationText
{
    /// <summary>
    /// Selects the branch that InitText loads. As a static enum field it starts at
    /// default(GameLanguage), which is 0, and 0 is Language_ZH in the enum below. So a process that
    /// calls InitText without ever assigning this field gets the Chinese table. Assigning it does
    /// not alter the table by itself: the table keeps the old language until InitText runs again.
    /// </summary>
    public static LocalizationText.GameLanguage CurLanguage;

    /// <summary>
    /// Key to display text for the language loaded by InitText. Keys are case-sensitive, because
    /// the dictionary uses the default string comparer. InitText clears it first.
    /// </summary>
    public static Dictionary<string, string> dictionary = new Dictionary<string, string>();

    public static TextAsset[] langaugeFiles;

    /// <summary>
    /// Fills the table for CurLanguage, after CurLanguage is set and before any screen asks for a
    /// text. A repeat call (a game started again in the same process) starts from an empty table.
    /// </summary>
    public static void InitText()
    {
        // Clearing before filling is what lets a second InitText call succeed.
        // PutValueInDictionary uses Add, so without this step the first key of the new load,
        // already present from the earlier one, would raise ArgumentException. It also drops keys
        // that exist in only one branch. For example, SpeedUpPrice is added only under
        // Language_SP, and this step keeps it from lingering after a switch to Language_EN.
        dictionary.Clear();
        // CurLanguage is read at the moment of this call, so it must already hold the wanted
        // language. Between the Clear above and the end of this call the table is only partly
        // filled, and a lookup made in that window gets its fallback. If an Add throws, the
        // exception leaves InitText as well and nothing is rolled back.
        PutValueInDictionary(CurLanguage);
    }

    private void LoadFile(TextAsset file)
    {
    }

    /// <summary>
    /// Adds every text for language with Dictionary.Add, which throws on a key that is already present.
    /// So each key may appear only once per branch. A duplicate inside one branch stops the load at
    /// that point, and every key after it in that branch is missing. A value of language outside the
    /// three enum members adds nothing, and every lookup then returns its fallback.
    /// </summary>
    private static void PutValueInDictionary(LocalizationText.GameLanguage language)
    {
        // The tests compare against each enum member in turn, and the members have distinct
        // values, so no more than one branch runs. Example: CurLanguage = Language_SP (value 2)
        // fails this test and the Language_ZH test, then enters the last branch. The order of the
        // tests does not change the outcome, only how many comparisons are made.
        if (language == LocalizationText.GameLanguage.Language_EN)
        {
            // A caller passes one key, such as TutorialStart, and gets this English text, the
            // Chinese text or the Spanish text depending on which branch InitText loaded.
            // Bracketed runs inside a value, such as [65ea37] ... [-], are stored verbatim.
            // Neither lookup strips or interprets them, so whatever draws the string receives the
            // brackets too.
            LocalizationText.dictionary.Add("TutorialStart", "Ok,[65ea37]Apprentice Hunter[-]. So you're ready for your upgrading trial? Bring me back your prey to prove your skills.");
            LocalizationText.dictionary.Add("TutorialShowCase", "This is your target. Be careful, do not break its beautiful angle.");
            LocalizationText.dictionary.Add("TutorialLookTurn", "Move your finger on the screen.Try to find your target.");
            LocalizationText.dictionary.Add("TutorialShot", "Aim and shot when you are ready!");
            LocalizationText.dictionary.Add("TutorialShotNext", "Nice shot! Now bring down another one.");
            LocalizationText.dictionary.Add("TutorialShotWon", "Well done. You've completed the upgrading trial. Now you may call yourself an [65ea37]Advanced Hunter[-]. Congratulations!");
            LocalizationText.dictionary.Add("TutorialShotFail", "Oops, you almost had it! Concentrate on your target and try again!");
            LocalizationText.dictionary.Add("TutorialReturnMainMenu", "Yet you need to buy a [65ea37]Rifle[-] for this mission. Let us get one from the [65ea37]Hunting Gear Store[-] now.");
            // Tutorial keys are looked up by name only, and this class does not order or sequence
            // tutorial steps. The order of these Add calls therefore has no effect on lookups,
            // because TryGetValue finds a key by hash regardless of when it was inserted.
            LocalizationText.dictionary.Add("TutorialGoWeaponStore", "Tap here to enter Hunting Gear Store.");
            LocalizationText.dictionary.Add("TutorialSelectType", "To buy a quality rifle is very important for a hunter.");
            LocalizationText.dictionary.Add("TutorialEquipWeapon", "That's an awesome weapon. Equip it now and finish your task!");
            LocalizationText.dictionary.Add("TutorialEquipWeaponReturn", "Ready to roll out! Let us shoot something ..less energetic.");
            LocalizationText.dictionary.Add("TutorialSelectMission", "You could sharpen your skills by finish quest in [65ea37]Trials of Hunter[-]!");
            LocalizationText.dictionary.Add("TutorialOpenSight", "Tap here to bring up your sight.It will make it easier to target the zebra.");
            LocalizationText.dictionary.Add("TutorialChangeMission", "We got lots of orders from worldwide buyers.Finish the [65ea37]Bounty Huntings[-] if you need [65ea37]more money[-].");
            // Several tutorial values wrap item names in bracketed runs. The Spanish entries for
            // TutorialChangeMission and TutorialThermalGive carry no such runs, so the returned
            // strings can differ in markup as well as in language. Code that counts on the
            // brackets being present sees them only under some languages.
            LocalizationText.dictionary.Add("TutorialThermalGive", "This mission requires [65ea37]Thermal Vision Goggles a.k.a. TVG[-]. Put it on and get a lung shot.");
            LocalizationText.dictionary.Add("TutorialThermalClick", "Tap to active thermal vision to spot organs of the prey.");
            LocalizationText.dictionary.Add("TutorialThermalShot", "Aim at the [65ea37]Lung[-], get a one shot kill.");
            LocalizationText.dictionary.Add("TutorialThermalGoWeapon", "OK. By the way, you can keep this [65ea37]TVG[-]. Take a look at it in the Hunting Gear Store.");
            LocalizationText.dictionary.Add("TutorialStunGrenade", "You can use [65ea37]Stun Grenade[-] to stun animals, make the hunt easier.");
            LocalizationText.dictionary.Add("TutorialBatteryUse", "TVG is overheated. Use Efficient Coolant to make Thermal Vision available immediately.");
            LocalizationText.dictionary.Add("TutorialAttackTips", "Tap the button at proper timing to eliminate your target.");
            LocalizationText.dictionary.Add("TutorialUpgradeTips", "Upgrade your weapon to make the hunt easier.");
            // Achievement Description Dictionary
            LocalizationText.dictionary.Add("AchievementDescription1", "Kill * Kudus.");
            LocalizationText.dictionary.Add("AchievementDescription2", "Kill * Zebras.");
            LocalizationText.dictionary.Add("AchievementDescription3", "Kill * Smilodons.");
            LocalizationText.dictionary.Add("AchievementDescription4", "Kill * Birds with An Assault Rifle.");
            LocalizationText.dictionary.Add("AchievementDescription5", "Use * Stun Grenade.");
            LocalizationText.dictionary.Add("AchievementDescription6", "Use * Animal Summoners.");
            LocalizationText.dictionary.Add("AchievementDescription7", "Use * Efficient Coolant.");
            // The table holds this value as one string, including everything before the asterisk.
            // A caller that replaces '*' still receives the leading text and the comma with it,
            // because nothing here splits a value.
            LocalizationText.dictionary.Add("AchievementDescription8", "Call Me Expert!,Finish * Advanced Missions in Trials of Hunter.");
            LocalizationText.dictionary.Add("AchievementDescription9", "Kill * Animals in Desert.");
            LocalizationText.dictionary.Add("AchievementDescription10", "Kill * Animals in Savannah.");
            LocalizationText.dictionary.Add("AchievementDescription11", "Kill * Animals with Heart Shot.");
            LocalizationText.dictionary.Add("AchievementDescription12", "Kill * Animals with Lung Shot.");
            LocalizationText.dictionary.Add("AchievementDescription13", "Kill * Animals with Brain Shot.");
            LocalizationText.dictionary.Add("AchievementDescription14", "Get * Kills With A Rifle.");
            LocalizationText.dictionary.Add("AchievementDescription15", "Get * Kills With An Assault Rifle.");
            LocalizationText.dictionary.Add("AchievementDescription16", "Get * Kills With A Shotgun.");
            LocalizationText.dictionary.Add("AchievementDescription17", "Get * Kills With A Pistol.");
            LocalizationText.dictionary.Add("AchievementDescription18", "Buy * Weapons.");
            LocalizationText.dictionary.Add("AchievementDescription19", "Upgrade weapon for * times.");
            LocalizationText.dictionary.Add("AchievementDescription20", "Fully upgrade * weapon.");
            LocalizationText.dictionary.Add("AchievementDescription21", "Get * Special Weapon.");
            LocalizationText.dictionary.Add("AchievementDescription22", "Finish * Expert Missions in Trials of Hunter.");

            // The loading tips are numbered LoadingTips1 to LoadingTips19 in every branch, so a
            // tip chosen by index must stay within 1..19; LoadingTips20 returns the fallback.
            // Several English and Spanish tips contain '#', which this class returns unchanged.
            // The Chinese tips contain none, so any code that acts on '#' finds nothing to act on
            // under Language_ZH.
            LocalizationText.dictionary.Add("LoadingTips1", "Upgrade your weapon to make the hunting easier.");
            LocalizationText.dictionary.Add("LoadingTips2", "A skilled hunter can get lung shot without thermal imaging.");
            LocalizationText.dictionary.Add("LoadingTips3", "Be patient# sometimes your prey may hide behind a stone or a tree.");
            LocalizationText.dictionary.Add("LoadingTips4", "Make a fortune by finishing Bounty Hunting quests.");
            LocalizationText.dictionary.Add("LoadingTips5", "Special Weapons are extremely powerful# and extremely cool.");
            LocalizationText.dictionary.Add("LoadingTips6", "You can deal more damage when hit head# lung# heart or brain.");
            LocalizationText.dictionary.Add("LoadingTips7", "Weapons on sales will change each week.");
            LocalizationText.dictionary.Add("LoadingTips8", "Tap the weapon in store to see more details");
            LocalizationText.dictionary.Add("LoadingTips9", "Complete Achievements is another way to earn gems.");
            LocalizationText.dictionary.Add("LoadingTips10", "Efficient Coolant can instantly cool your overheated TVG.");
            LocalizationText.dictionary.Add("LoadingTips11", "Stun Grenade can make a loud noise to make animals dizzy.");
            LocalizationText.dictionary.Add("LoadingTips12", "Heart shot can only be made under thermal vision.");
            LocalizationText.dictionary.Add("LoadingTips13", "If you can find your prey during night# thermal imaging will help you a lot.");
            LocalizationText.dictionary.Add("LoadingTips14", "Assault rifles with better sights makes it easier to deal more damage.");
            LocalizationText.dictionary.Add("LoadingTips15", "Finish Trails of Hunter to upgrade your hunter level and unlock more missions.");
            LocalizationText.dictionary.Add("LoadingTips16", "Different animals will show in the same scene# be sure of the prey you shoot.");
            LocalizationText.dictionary.Add("LoadingTips17", "Try pistols# they may surprise you.");
            LocalizationText.dictionary.Add("LoadingTips18", "A Weapon with higher 'quality' can give you more reward.");
            LocalizationText.dictionary.Add("LoadingTips19", "Upgrade your off-road vehicle to increase shock absorbing ability.");

            // Short interface labels follow. Keys that share an English word are still separate
            // entries, and the branches can give them different texts. In English, BtnContinue and
            // BtnProceed read 'Continue' and 'Proceed', while in the Chinese branch both hold the
            // same text. A caller must pick the key for its own control, not one with a matching
            // English value.
            LocalizationText.dictionary.Add("Loading", "Loading...");
            LocalizationText.dictionary.Add("BtnOption", "Options");
            LocalizationText.dictionary.Add("BtnBack", "Back");
            LocalizationText.dictionary.Add("BtnPlay", "PLAY");
            // BtnDailyTask is added here and in the Chinese branch but not in the Spanish one.
            // Under Language_SP, GetLocalizeTextByKey("BtnDailyTask", "Daily Task") returns the
            // caller's 'Daily Task', and the one-argument overload returns an empty string.
            LocalizationText.dictionary.Add("BtnDailyTask", "Daily Task");
            LocalizationText.dictionary.Add("BtnFree", "FREE");
            LocalizationText.dictionary.Add("BtnSales", "Weapons");
            LocalizationText.dictionary.Add("BtnContinue", "Continue");
            LocalizationText.dictionary.Add("BtnGoHunting", "Go Hunting");
            LocalizationText.dictionary.Add("BtnUpgrade", "Upgrade");
            LocalizationText.dictionary.Add("BtnSpeedUp", "Speed Up");
            LocalizationText.dictionary.Add("BtnORV", "ORV");
            LocalizationText.dictionary.Add("BtnTVG", "TVG");
            LocalizationText.dictionary.Add("BtnRifles", "Rifles");
            LocalizationText.dictionary.Add("BtnShotguns", "Shotguns");
            LocalizationText.dictionary.Add("BtnAssaultRifles", "Assault Rifles");
            LocalizationText.dictionary.Add("BtnPistols", "Pistols");
            LocalizationText.dictionary.Add("BtnSpecialWeapon", "Special Weapons");
            // Some entries have a value equal to a common English word, as 'OK' here and in the
            // Spanish branch. The lookup still has to find the key: on a miss the caller receives
            // its own fallback, not this text.
            LocalizationText.dictionary.Add("BtnOk", "OK");
            LocalizationText.dictionary.Add("BtnView", "View");
            LocalizationText.dictionary.Add("BtnCancel", "Cancel");
            LocalizationText.dictionary.Add("BtnProceed", "Proceed");
            // The leading '15 ' is literal text inside each branch's value; this class holds no
            // separate number for it. Changing it means editing the literal in all three branches,
            // or the languages will show different figures.
            LocalizationText.dictionary.Add("BtnFillEnergy", "15 REFILL ALL ENERGY");
            LocalizationText.dictionary.Add("GetMoreEnergy", "GET MORE HUNTING PASS!");
            LocalizationText.dictionary.Add("BtnYes", "Yes");
            LocalizationText.dictionary.Add("BtnNo", "No");
            LocalizationText.dictionary.Add("BtnWait", "Wait");
            LocalizationText.dictionary.Add("BtnStart", "Start");
            LocalizationText.dictionary.Add("BtnRetry", "Retry");
            LocalizationText.dictionary.Add("BtnExit", "Exit");
            LocalizationText.dictionary.Add("BtnResume", "Resume");
            LocalizationText.dictionary.Add("BtnNext", "Next");
            LocalizationText.dictionary.Add("BtnThanks", "No Thanks");
            LocalizationText.dictionary.Add("BtnUseIt", "Use it");
            LocalizationText.dictionary.Add("BtnClaim", "Claim");
            LocalizationText.dictionary.Add("BtnEquipIt", "Equip It!");
            LocalizationText.dictionary.Add("BtnClose", "Close");
            LocalizationText.dictionary.Add("BtnClaimNow", "Claim Now!");
            // BtnOFF and BtnON differ only in case from any 'Off' or 'On' spelling. Keys are
            // compared exactly, so a caller passing 'BtnOff' finds nothing and gets its fallback.
            LocalizationText.dictionary.Add("BtnOFF", "OFF");
            LocalizationText.dictionary.Add("BtnON", "ON");
            LocalizationText.dictionary.Add("BtnThermal", "Thermal");
            LocalizationText.dictionary.Add("BtnReload", "Reload");
            LocalizationText.dictionary.Add("Sale", "Sale");
            // Lv yields 'Lv.' with no trailing space, while Level below keeps one. A caller
            // appending a number therefore gets 'Lv.5' from this key but 'Level 5' from Level,
            // unless it adds its own separator.
            LocalizationText.dictionary.Add("Lv", "Lv.");
            LocalizationText.dictionary.Add("About", "ABOUT");
            LocalizationText.dictionary.Add("Options", "Options");
            LocalizationText.dictionary.Add("Music", "Music");
            LocalizationText.dictionary.Add("Sound", "Sound");
            // The trailing space in 'Level ' is part of the value, so appending 5 gives 'Level 5'
            // with no extra work by the caller. Trimming the literal would join the word and the
            // number. The Chinese and Spanish entries keep the same trailing space.
            LocalizationText.dictionary.Add("Level", "Level ");
            LocalizationText.dictionary.Add("LevelUp", "LEVEL UP");
            LocalizationText.dictionary.Add("Buy", "Buy");
            LocalizationText.dictionary.Add("Left", "Left");

            LocalizationText.dictionary.Add("Pause", "PAUSE");
            LocalizationText.dictionary.Add("HuntFail", "HUNT FAILED");
            // UseSummonerTips and SummonerNotEnoughTips are independent entries; nothing here
            // links one to the other. A caller choosing between them decides which key to ask for.
            LocalizationText.dictionary.Add("UseSummonerTips", "Use an Animal Summoner to keep your progress");
            LocalizationText.dictionary.Add("SummonerNotEnoughTips", "You don't have any Animal Summoner left. Would you like to buy one to keep your progress?");

            LocalizationText.dictionary.Add("Mission", "Mission");
            LocalizationText.dictionary.Add("MissionFail", "Mission Failed");
            LocalizationText.dictionary.Add("MissionComplete", "Mission Complete");
            // MissionOkTips and MissionNoOkTips embed bracketed runs in the middle of the
            // sentence. The Spanish entries for both keys hold none, so the markup a caller
            // receives depends on the loaded language.
            LocalizationText.dictionary.Add("MissionOkTips", "HUNTING GEAR IS PREPARED.[00ff00]READY TO HUNT![-]");
            LocalizationText.dictionary.Add("MissionNoOkTips", "Your Hunting Gear is [ff0000]Not[-] qualified!");

            LocalizationText.dictionary.Add("Reward", "Reward");
            LocalizationText.dictionary.Add("HuntGearStore", "Hunting Gear Store");
            LocalizationText.dictionary.Add("SelectGearTips", "Select a gear type for more details......");
            // ArriveTime and ArrivesTime, a few entries further down, are two distinct keys with
            // different values: 'Arrives Time' here and 'Arrives Time: ' there. Keys match
            // exactly, so a caller must use the spelling that holds the text it wants.
            LocalizationText.dictionary.Add("ArriveTime", "Arrives Time");
            LocalizationText.dictionary.Add("Achievement", "Achievement");
            LocalizationText.dictionary.Add("AchievementUnlock", "Achievement Unlocked");
            LocalizationText.dictionary.Add("AchievementComplete", "Achievement Complete");
            LocalizationText.dictionary.Add("AchievementFinish", "You Have Claimed ALL Your Bouns!");
            LocalizationText.dictionary.Add("RewardGetInfo", "Complete the Achievement to claim your bonus.");
            LocalizationText.dictionary.Add("SpecialOffer", "Special Offers");
            LocalizationText.dictionary.Add("Unfinished", "Unfinished");
            LocalizationText.dictionary.Add("Warning", "Warning");
            LocalizationText.dictionary.Add("WarningTipsMustRequire", "This mission will be difficult without the recommended gear.");
            LocalizationText.dictionary.Add("WarningTips", "This mission requires the following gear.");
            // WeaponChange here and ChangeWeapon below are different keys with different values.
            // Swapping the word order in a caller's key picks the other entry rather than failing.
            LocalizationText.dictionary.Add("WeaponChange", "Weapon Change");
            LocalizationText.dictionary.Add("WeaponUpgrade", "Weapon Upgrade");
            LocalizationText.dictionary.Add("GogglesUpgrade", "Goggles Upgrade");
            LocalizationText.dictionary.Add("TruckUpgrade", "Truck Upgrade");
            LocalizationText.dictionary.Add("HuntingPassFull", "Your Hunting Pass is full!");
            LocalizationText.dictionary.Add("RequireHuntingPass", "Hunting requires Hunting Pass!");
            LocalizationText.dictionary.Add("ReceiveOne", "You will receive one in:");
            // Keys are matched character for character, so a caller must pass RnergyFull exactly
            // as written here. All three branches use this same spelling, so one key string works
            // under every language.
            LocalizationText.dictionary.Add("RnergyFull", "Your energy is full!");
            LocalizationText.dictionary.Add("ChangeTVD", "Change TVD");
            LocalizationText.dictionary.Add("ChangeTVDTips", "Oops, it seems that you might need a better TVD. The hunting will be extremely hard with your current TVD.");
            LocalizationText.dictionary.Add("ChangeWeapon", "Change Weapon");
            LocalizationText.dictionary.Add("ChangeWeaponTips", "Oops, it seems that you might need a better weapon. The hunting will be extremely hard with your current weapon.");

            // NeedCash and NeedDiamond are plain sentences with no marker, so the returned text
            // can be shown as is. Compare NotEnoughCash and NotEnoughGem further down, which are
            // separate keys with their own values.
            LocalizationText.dictionary.Add("NeedCash", "You need more CASH");
            LocalizationText.dictionary.Add("NeedDiamond", "You need more DIAMOND");
            // 'Cost:' ends with a colon and no space, unlike 'ArrivesIn' below, which ends with a
            // space. A caller joining a value onto each gets different spacing unless it handles
            // the separator itself.
            LocalizationText.dictionary.Add("Cost", "Cost:");

            // The trailing space in 'ARRIVES IN ' lets a time be appended directly. The Chinese
            // value instead ends with a full-width colon and no space, which suits the same plain
            // concatenation.
            LocalizationText.dictionary.Add("ArrivesIn", "ARRIVES IN ");
            LocalizationText.dictionary.Add("GearTransit", "Your gear is in transit! Get it now?");

            // These three values begin with a space, so they can follow a number without the
            // caller adding one: "50" + " Heart Bonus" gives "50 Heart Bonus". QualityBonus and
            // OrganShotBonus instead end with ': ', which fits a value placed after them.
            LocalizationText.dictionary.Add("HeartBonus", " Heart Bonus");
            LocalizationText.dictionary.Add("BrainBonus", " Brain Bonus");
            LocalizationText.dictionary.Add("LungBonus", " Lung Bonus");
            LocalizationText.dictionary.Add("QualityBonus", "Quality Bonus: ");
            LocalizationText.dictionary.Add("OrganShotBonus", "Organ Shot Bonus: ");
            LocalizationText.dictionary.Add("MissionObjective", "MISSION OBJECTIVE");
            // Each of the two item shortages has a pair of keys, a base key and the same name with
            // the suffix Tips. A caller can build the second key by appending 'Tips', and every
            // branch holds both halves of each pair.
            LocalizationText.dictionary.Add("GrenadesNotEnough", "You don't have any Stun Grenades left.");
            LocalizationText.dictionary.Add("GrenadesNotEnoughTips", "Stun Grenade is designed to make a loud noise to make animals dizzy.");
            LocalizationText.dictionary.Add("CoolantNotEnough", "You don't have any Efficient Coolant left.");
            LocalizationText.dictionary.Add("CoolantNotEnoughTips", "Efficient Coolant can instantly cool your overheated TVG and make Thermal Vision available immediately.");


            // For these three keys the English value is the key itself, so under Language_EN a
            // lookup returns 'AR_1_S1' and so on. That is the same text a caller would get by
            // passing the key as its own fallback. The Spanish branch does the same, and only the
            // Chinese branch holds different text for them.
            LocalizationText.dictionary.Add("AR_1_S1", "AR_1_S1");
            LocalizationText.dictionary.Add("Rifile_1_S1", "Rifile_1_S1");
            LocalizationText.dictionary.Add("Shotgun_2_S1", "Shotgun_2_S1");
		
            // Keys are used exactly as spelled, including LegdaryHunterPack. Every branch adds
            // this same spelling, so a caller must pass it unchanged to reach the entry.
            LocalizationText.dictionary.Add("HuntingSuppliesPack", "Hunting Supplies Pack");
            LocalizationText.dictionary.Add("LegdaryHunterPack", "Legdary Hunter Pack");
            LocalizationText.dictionary.Add("NewbiePack", "Newbie Pack");
            // FreeGift1 to FreeGift3 are numbered keys, so a caller building the key from an index
            // must stay within 1..3. FreeGift4 has no entry in any branch and returns the
            // fallback.
            LocalizationText.dictionary.Add("FreeGift1", "Free Gift1");
            LocalizationText.dictionary.Add("FreeGift2", "Free Gift2");
            LocalizationText.dictionary.Add("FreeGift3", "Free Gift3");
            LocalizationText.dictionary.Add("NewbiePackDetail", "This Newbie Pack includes everything you need now. Kill more with it and finish more quest to earn more money.");

            // Item names here are separate from the tutorial and tip sentences that mention the
            // same items. Changing a name in this entry does not change those longer texts, which
            // hold their own literal copies.
            LocalizationText.dictionary.Add("StunGrenade", "Stun Grenade");
            LocalizationText.dictionary.Add("EfficientCoolant", "Efficient Coolant");
            LocalizationText.dictionary.Add("AnimalSummoner", "Animal Summoner");

            LocalizationText.dictionary.Add("Gems", "Gems");
            LocalizationText.dictionary.Add("Cash", "Cash");
            LocalizationText.dictionary.Add("NotEnoughGem", "Not enough Gems!");
            LocalizationText.dictionary.Add("NotEnoughCash", "Not enough Cash!");
            // Equip and Equiped are distinct keys; the second is matched only under this exact
            // spelling, which all three branches share.
            LocalizationText.dictionary.Add("Equip", "Equip");
            LocalizationText.dictionary.Add("Equiped", "Equiped");
            LocalizationText.dictionary.Add("Owned", "Owned");

            // ModeFit and ArrivesTime end with ': ', a colon and a space, while Time ends with ':'
            // and no space. Values joined onto these by a caller are spaced differently.
            LocalizationText.dictionary.Add("ModeFit", "Fit: ");
            LocalizationText.dictionary.Add("Time", "Time:");
            LocalizationText.dictionary.Add("ArrivesTime", "Arrives Time: ");
            LocalizationText.dictionary.Add("HasArrived", "Has Arrived!");
            // UpgradeFinished yields 'MAX' in English and Spanish, so under those two languages it
            // matches the text of no other key. A caller can show it without formatting.
            LocalizationText.dictionary.Add("UpgradeFinished", "MAX");
            // '*' is left for the caller to replace with the level number: replacing it with 12
            // gives 'Unlock at Level 12.'. The Chinese value places the asterisk between
            // characters with no spaces, so the same plain replacement works there too.
            LocalizationText.dictionary.Add("UnlockLevel", "Unlock at Level *.");

            // The four mode names are plain labels with no markers. The tutorial sentences that
            // mention some of these modes hold their own copies of the names, so renaming a mode
            // here does not reach them.
            LocalizationText.dictionary.Add("BountyHunt", "Bounty Hunting");
            LocalizationText.dictionary.Add("TrialsHunt", "Trials of Hunter");
            LocalizationText.dictionary.Add("DangerousHunt", "Dangerous Hunts");
            LocalizationText.dictionary.Add("ChallengeHunt", "Challenge Hunting");

            // UpgradeTime, UpgradeTimeTips and UpgradeTimeNo are independent keys that share a
            // prefix. The table has no grouping, so a caller must request each one it shows.
            LocalizationText.dictionary.Add("WeaponEquippedTips", "The most suitable weapon you own has been equipped.");
            LocalizationText.dictionary.Add("UpgradeTime", "Upgrade Time");
            LocalizationText.dictionary.Add("UpgradeTimeTips", "Hunter, maybe you should upgrade your weapon or go get a better one. It'll make it easier to slaughter your prey.");
            LocalizationText.dictionary.Add("UpgradeTimeNo", "No,I'll try harder");

            LocalizationText.dictionary.Add("YouHaveGot", "You have got");
            LocalizationText.dictionary.Add("ExitGame", "Exit Game");
            LocalizationText.dictionary.Add("SureExit", "Are you sure quit the game?");

            // OrganShotTips and OrganShotTipsDetail form a title-and-detail pair, found by
            // appending 'Detail' to the first key. Every branch adds both.
            LocalizationText.dictionary.Add("OrganShotTips", "Organ Shot Tips");
            LocalizationText.dictionary.Add("OrganShotTipsDetail", "Oops, you've missed the shot. Be patient. Aim at the specific organ of your prey!");
            // DailyBouns is matched exactly as spelled here, and all three branches use this same
            // spelling.
            LocalizationText.dictionary.Add("DailyBouns", "DAILY BONUS");
            LocalizationText.dictionary.Add("Today", "Today");
            LocalizationText.dictionary.Add("TodayRewards", "TODAY's REWARDS");
            LocalizationText.dictionary.Add("ClaimBonusTips", "You've claimed today's bonus.");
            LocalizationText.dictionary.Add("ComeBackTips", "COME BACK EVERY DAY TO CALIM YOUR REWARDS!");

            // Holds two literal markers, '*' and '#', and this class replaces neither. If a caller
            // replaces '*' with 3 and '#' with the Zebra value, the English text becomes 'Kill 3
            // Zebra'. The Spanish value keeps the same spacing, while the Chinese value has none
            // around the markers.
            LocalizationText.dictionary.Add("KillAnimalInfo", "Kill * #");
            // Starts with a space so it can be appended straight after KillAnimalInfo. Replacing
            // '*' with the Lung value gives ' with a [65ea37]Lung[-] shot.'. The Chinese value has
            // no leading space and no brackets.
            LocalizationText.dictionary.Add("WithBodyShot", " with a [65ea37]*[-] shot.");

            LocalizationText.dictionary.Add("NetworkError", "Network Error");
            LocalizationText.dictionary.Add("NetworkErrorTips", "Download failed due to network error.Please check your Internet connection and retry.");

            // NewMissionsUnlocked and NewMissionsUnlockedTips form another base-and-Tips pair.
            // Both exist in every branch, so building the second key from the first never misses.
            LocalizationText.dictionary.Add("NewMissionsUnlocked", "New Missions Unlocked");
            LocalizationText.dictionary.Add("NewMissionsUnlockedTips", "Congratulations! You've passed all the Trials of Hunter.Sharpen your skills in new missions now!");

            // Notification and the two entries after it are ordinary texts. Nothing in this class
            // schedules or sends anything, and it only returns the strings for whatever shows
            // them.
            LocalizationText.dictionary.Add("Notification", "Notification");
            LocalizationText.dictionary.Add("NotificationHuntPassFull", "Would you like to receive notification when your Hunting Pass is full?");
            LocalizationText.dictionary.Add("NotificationUpgradeFinished", "Would you like to receive notification when upgrade finished?");
            LocalizationText.dictionary.Add("ComeBack", "Come back, more quests wait you to finish!");
            LocalizationText.dictionary.Add("GearUpgradeFinished", "Your hunting gear upgrade is finished.");
            // Weapon keys include hyphens and periods, as in Atlas-35 and WindwalkerMk.II. These
            // are ordinary characters of the key, and the lookup compares the whole string, so
            // 'WindwalkerMkII' without the period finds nothing.
            LocalizationText.dictionary.Add("Atlas-35", "Atlas-35");
            LocalizationText.dictionary.Add("RatonArbiter", "Raton Arbiter");
            LocalizationText.dictionary.Add("ZMTJudgementDay", "ZMT JudgementDay");
            LocalizationText.dictionary.Add("WindwalkerMk.II", "Windwalker Mk.II");
            LocalizationText.dictionary.Add("GrendelShadow", "Grendel Shadow");
            LocalizationText.dictionary.Add("PhantomPPK", "Phantom PPK");
            LocalizationText.dictionary.Add("RatonEagle", "Raton Eagle");
            LocalizationText.dictionary.Add("AtlasHummingBird", "Atlas HummingBird");
            LocalizationText.dictionary.Add("PhantomGladiator", "Phantom Gladiator");
            LocalizationText.dictionary.Add("ShadowalkerS3", "Shadowalker S3");
            LocalizationText.dictionary.Add("RatonValkyrie", "Raton Valkyrie");

            // The second run of weapon and gear names follows the same rule. The key must be
            // passed with its exact case and punctuation, such as RagnarokRPG-7 and SkylineRS-313,
            // for the entry to be found.
            LocalizationText.dictionary.Add("NighthawkD27", "Nighthawk D27");
            LocalizationText.dictionary.Add("PhantomBlackarrow", "Phantom Blackarrow");
            LocalizationText.dictionary.Add("AtlasRaven", "Atlas Raven");
            LocalizationText.dictionary.Add("RatonK300", "Raton K300");
            LocalizationText.dictionary.Add("AtlasDragonfire", "Atlas Dragonfire");
            LocalizationText.dictionary.Add("RatonKiller", "Raton Killer");
            LocalizationText.dictionary.Add("CoronaGreywolf", "Corona Greywolf");
            LocalizationText.dictionary.Add("RagnarokRPG-7", "Ragnarok RPG-7");
            LocalizationText.dictionary.Add("Dragonslayer", "Dragonslayer");
            LocalizationText.dictionary.Add("SidewinderRed", "Sidewinder Red");
            LocalizationText.dictionary.Add("EagleEyeTypeII", "Eagle Eye Type II");
            LocalizationText.dictionary.Add("SkylineRS-313", "Skyline RS-313");
            LocalizationText.dictionary.Add("LandCrusher", "Land Crusher");
            // MaxDamage and Damage are separate stat labels; the English value of MaxDamage has no
            // space, 'MaxDamage'. The table returns whatever is stored here, whatever spacing it
            // has.
            LocalizationText.dictionary.Add("MaxDamage", "MaxDamage");
            LocalizationText.dictionary.Add("Damage", "Damage");
            LocalizationText.dictionary.Add("Stability", "Stability");
            LocalizationText.dictionary.Add("Zoom", "Zoom");
            LocalizationText.dictionary.Add("MagazineCapacity", "Magazine Capacity");
            LocalizationText.dictionary.Add("Quality", "Quality");
            LocalizationText.dictionary.Add("ReloadTime", "Reload Time");
            LocalizationText.dictionary.Add("Damper", "Damper");
            // Each upgrade label has a companion key with the suffix Detail: Damper and
            // DamperDetail, Spring and SpringDetail, Duration and DurationDetail, ASpeed and
            // ASpeedDetail. A caller can build the second key by appending 'Detail', and all three
            // branches hold both halves of each pair.
            LocalizationText.dictionary.Add("DamperDetail", "Active vibration damping system can significantly absorb shocks and improve weapon stability.");
            LocalizationText.dictionary.Add("Spring", "Spring");
            LocalizationText.dictionary.Add("SpringDetail", "Advanced alloy springs in your suspension system control the impact and absorb shocks.");
            LocalizationText.dictionary.Add("Duration", "Duration");
            LocalizationText.dictionary.Add("DurationDetail", "Upgrade internal heat sink, make your thermal vision last longer before overheating.");
            LocalizationText.dictionary.Add("ASpeed", "Activate Speed");
            LocalizationText.dictionary.Add("ASpeedDetail", "Time is precious. Upgrade your TVG to activate faster. Don't miss the timing.");
            // The trait labels differ by branch. Bolt and Internal are added here and in the
            // Spanish branch, but not in the Chinese one. RecoilSmall, HighPrecision, LowPrecision
            // and AOE exist only in the Chinese branch. So the same trait key finds text under
            // some languages and the caller's fallback under others.
            LocalizationText.dictionary.Add("SingleShot", "Single Shot");
            LocalizationText.dictionary.Add("BurstFire", "Burst Fire");
            LocalizationText.dictionary.Add("HighDamage", "High Damage");
            LocalizationText.dictionary.Add("LowDamage", "Low Damage");
            LocalizationText.dictionary.Add("HighPower", "High Power");
            LocalizationText.dictionary.Add("Bolt", "Bolt");
            LocalizationText.dictionary.Add("Pump", "Pump");
            LocalizationText.dictionary.Add("Internal", "Internal");

            // The three gear-type names are whole keys with a hyphen in Off-RoadVehicle. Shorter
            // forms such as BtnORV and BtnTVG above are separate entries with their own values.
            LocalizationText.dictionary.Add("GrenadeLauncher", "Grenade Launcher");
            LocalizationText.dictionary.Add("ThermalVisionGoggles", "Thermal Vision Goggles");
            LocalizationText.dictionary.Add("Off-RoadVehicle", "Off-Road Vehicle");


            // Advanced, Expert and All are single-word keys. Their Chinese values contain an inner
            // space in 'Advanced', which is stored as written.
            LocalizationText.dictionary.Add("Advanced", "Advanced");
            LocalizationText.dictionary.Add("Expert", "Expert");
            LocalizationText.dictionary.Add("All", "All");

            // Animal names follow a base key plus Young and Elder variants, as in Gemsbok,
            // YoungGemsbok and ElderGemsbok. A caller composing 'Young' + 'Kudu' gets YoungKudu,
            // which exists. Not every base has both variants, though: 'Elder' + 'Lion' finds
            // nothing and returns the fallback.
            LocalizationText.dictionary.Add("Gemsbok", "Gemsbok");
            LocalizationText.dictionary.Add("YoungGemsbok", "Young Gemsbok");
            LocalizationText.dictionary.Add("ElderGemsbok", "Elder Gemsbok");
            LocalizationText.dictionary.Add("Kudu", "Kudu");
            LocalizationText.dictionary.Add("YoungKudu", "Young Kudu");
            LocalizationText.dictionary.Add("ElderKudu", "Elder Kudu");
            LocalizationText.dictionary.Add("Zebra", "Zebra");
            LocalizationText.dictionary.Add("YoungZebra", "Young Zebra");
            LocalizationText.dictionary.Add("ElderZebra", "Elder Zebra");
            LocalizationText.dictionary.Add("Wolf", "Wolf");
            LocalizationText.dictionary.Add("YoungWolf", "Young Wolf");
            LocalizationText.dictionary.Add("ElderWolf", "Elder Wolf");
            LocalizationText.dictionary.Add("BlackWolf", "Black Wolf");
            LocalizationText.dictionary.Add("GrayWolf", "Gray Wolf");
            LocalizationText.dictionary.Add("YoungGrayWolf", "Young Gray Wolf");
            LocalizationText.dictionary.Add("WhiteWolf", "White Wolf");
            LocalizationText.dictionary.Add("WhiteWolfKing", "White Wolf King");
            LocalizationText.dictionary.Add("BrownWolf", "Brown Wolf");
            LocalizationText.dictionary.Add("YoungBrownWolf", "Young Brown Wolf");
            LocalizationText.dictionary.Add("BlackSheep", "Black Sheep");
            LocalizationText.dictionary.Add("BrownSheep", "Brown Sheep");
            LocalizationText.dictionary.Add("WhiteSheep", "White Sheep");
            LocalizationText.dictionary.Add("YoungWhiteSheep", "Young White Sheep");
            LocalizationText.dictionary.Add("ElderWhiteSheep", "Elder White Sheep");
            LocalizationText.dictionary.Add("Saharaoryx", "Sahara Oryx");
            LocalizationText.dictionary.Add("YoungSaharaoryx", "Young Sahara Oryx");
            LocalizationText.dictionary.Add("ElderSaharaoryx", "Elder Sahara Oryx");
            LocalizationText.dictionary.Add("Elk", "Elk");
            LocalizationText.dictionary.Add("YoungElk", "Young Elk");
            LocalizationText.dictionary.Add("ElderElk", "Elder Elk");
            LocalizationText.dictionary.Add("Caribou", "Caribou");
            LocalizationText.dictionary.Add("YoungCaribou", "Young Caribou");
            LocalizationText.dictionary.Add("ElderCaribou", "Elder Caribou");
            LocalizationText.dictionary.Add("Deer", "Deer");
            LocalizationText.dictionary.Add("YoungDeer", "Young Deer");
            LocalizationText.dictionary.Add("ElderDeer", "Elder Deer");
            // Half-hornDeerKing keeps its hyphen and mixed case as part of the key; every branch
            // adds the same spelling.
            LocalizationText.dictionary.Add("Half-hornDeerKing", "Half-horn Deer King");
            LocalizationText.dictionary.Add("Lion", "Lion");
            LocalizationText.dictionary.Add("YoungLion", "Young Lion");
            LocalizationText.dictionary.Add("LionWarchief", "Lion Warchief");
            LocalizationText.dictionary.Add("BigLion", "Big Lion");
            LocalizationText.dictionary.Add("OldBigLion", "Old Big Lion");
            // Bear keys in this branch run from YoungBrownBear to OldPolarBear. YoungBear has no
            // entry here, because only the Chinese branch adds it, so under Language_EN that key
            // returns the fallback.
            LocalizationText.dictionary.Add("YoungBrownBear", "Young Brown Bear");
            LocalizationText.dictionary.Add("BrownBear", "Brown Bear");
            LocalizationText.dictionary.Add("ElderBrownBear", "Elder Brown Bear");
            LocalizationText.dictionary.Add("BlackBear", "Black Bear");
            LocalizationText.dictionary.Add("Bear", "Bear");
            LocalizationText.dictionary.Add("MutantBear", "Mutant Bear");
            LocalizationText.dictionary.Add("BigBlackBear", "Big Black Bear");
            LocalizationText.dictionary.Add("BlackBearLord", "Black Bear Lord");
            LocalizationText.dictionary.Add("PolarBear", "Polar Bear");
            LocalizationText.dictionary.Add("OldPolarBear", "Old Polar Bear");
            LocalizationText.dictionary.Add("Cheetah", "Cheetah");
            LocalizationText.dictionary.Add("YoungCheetah", "Young Cheetah");
            LocalizationText.dictionary.Add("ElderCheetah", "Elder Cheetah");
            LocalizationText.dictionary.Add("Eagle", "Eagle");
            LocalizationText.dictionary.Add("Duck", "Duck");
            LocalizationText.dictionary.Add("Fox", "Fox");
            LocalizationText.dictionary.Add("SnowLeopard", "Snow Leopard");
            // Body-part keys, Brain through Antler, have an English value equal to the key. Under
            // Language_EN, replacing '*' in WithBodyShot with the value of Heart gives ' with a
            // [65ea37]Heart[-] shot.'.
            LocalizationText.dictionary.Add("Brain", "Brain");
            LocalizationText.dictionary.Add("Heart", "Heart");
            LocalizationText.dictionary.Add("Head", "Head");
            LocalizationText.dictionary.Add("Lung", "Lung");
            LocalizationText.dictionary.Add("Neck", "Neck");
            LocalizationText.dictionary.Add("Body", "Body");
            LocalizationText.dictionary.Add("Leg", "Leg");
            LocalizationText.dictionary.Add("Tail", "Tail");
            LocalizationText.dictionary.Add("Antler", "Antler");
        }
        else if (language == LocalizationText.GameLanguage.Language_ZH)
        {
            // The Chinese branch holds mostly the same keys as the English one, with Chinese
            // values. C# string literals are UTF-16, so these characters reach the dictionary as
            // written, with no decoding step at load time.
            LocalizationText.dictionary.Add("TutorialStart", "你好，[65ea37]菜鸟猎人[-]。 欢迎来到这里，让我们先学一点狩猎的基础技能吧！");
            LocalizationText.dictionary.Add("TutorialShowCase", "这就是你的目标，注意，不要破坏了他美丽的羊角。");
            LocalizationText.dictionary.Add("TutorialLookTurn", "在屏幕上滑动你的手指，来寻找目标。");
            LocalizationText.dictionary.Add("TutorialShot", "当你准备完毕，瞄准并射击吧！");
            LocalizationText.dictionary.Add("TutorialShotNext", "漂亮的一击！再来一个！");
            LocalizationText.dictionary.Add("TutorialShotWon", "干的漂亮，你一击学到了基本技能，现在可以叫你高级猎手了！恭喜！");
            LocalizationText.dictionary.Add("TutorialShotFail", "太可惜了，你差点就干掉他了，集中精力，再来一次吧！");
            LocalizationText.dictionary.Add("TutorialReturnMainMenu", "这个任务，你需要买把 [65ea37]步枪[-],我们去狩猎商店买一把吧！");
            LocalizationText.dictionary.Add("TutorialGoWeaponStore", "点击这里进入商店。");
            LocalizationText.dictionary.Add("TutorialSelectType", "买把好的步枪，对狩猎来说太重要了！");
            LocalizationText.dictionary.Add("TutorialEquipWeapon", "这把武器太棒了，装备上，去狩猎吧！");
            LocalizationText.dictionary.Add("TutorialEquipWeaponReturn", "准备出发吧，去打点猎物回来，体力不够了！");
            LocalizationText.dictionary.Add("TutorialSelectMission", "你可以通过在[65ea37]猎手试炼[-]里面完成任务来提高你的猎杀技能！");
            LocalizationText.dictionary.Add("TutorialOpenSight", "点击这里打开瞄准镜，这会让瞄准变得更容易！");
            LocalizationText.dictionary.Add("TutorialChangeMission", "我们接到了来自全世界的大量订单。完成 [65ea37]赏金猎杀[-] 可以获得 [65ea37]更多的钱[-]。");
            LocalizationText.dictionary.Add("TutorialThermalGive", "这个任务需要 [65ea37]热力镜，又叫TVG[-]。 戴上他，瞄准猎物的肺部。");
            LocalizationText.dictionary.Add("TutorialThermalClick", "点击这里打开热力镜去辨认猎物的器官。");
            LocalizationText.dictionary.Add("TutorialThermalShot", "瞄准 [65ea37]肺部[-], 来个一击必杀！");
            LocalizationText.dictionary.Add("TutorialThermalGoWeapon", "好了，你可以保留这个 [65ea37]TVG[-]。 现在你可以去商店里面看一眼吧！");
            LocalizationText.dictionary.Add("TutorialStunGrenade", "你可以使用 [65ea37]眩晕手榴弹[-] 来眩晕动物，使捕杀更简单！");
            LocalizationText.dictionary.Add("TutorialBatteryUse", "TVG太热了，使用冷却剂可以将他冷却，立即可以再次使用！");
            LocalizationText.dictionary.Add("TutorialAttackTips", "找准时机，点此按钮来消灭你的猎物！");
            LocalizationText.dictionary.Add("TutorialUpgradeTips", "升级武器，可以使猎杀更容易！");
            // Achievement Description Dictionary
            LocalizationText.dictionary.Add("AchievementDescription1", "猎杀 * 只羚羊。");
            LocalizationText.dictionary.Add("AchievementDescription2", "猎杀 * 只斑马。");
            LocalizationText.dictionary.Add("AchievementDescription3", "猎杀 * 头剑齿虎。");
            LocalizationText.dictionary.Add("AchievementDescription4", "使用冲锋枪猎杀 * 只鸟。");
            LocalizationText.dictionary.Add("AchievementDescription5", "使用 * 个眩晕榴弹。");
            LocalizationText.dictionary.Add("AchievementDescription6", "使用 * 次动物召唤剂。");
            LocalizationText.dictionary.Add("AchievementDescription7", "使用 * 个冷却剂。");
            LocalizationText.dictionary.Add("AchievementDescription8", "在猎人试炼里完成 * 个高级任务。");
            LocalizationText.dictionary.Add("AchievementDescription9", "在沙漠里猎杀 * 个动物。");
            LocalizationText.dictionary.Add("AchievementDescription10", "在森林里猎杀 * 个动物。");
            LocalizationText.dictionary.Add("AchievementDescription11", "心脏击杀 * 个动物。");
            LocalizationText.dictionary.Add("AchievementDescription12", "肺部击杀 * 个动物。");
            LocalizationText.dictionary.Add("AchievementDescription13", "脑部击杀 * 个动物。");
            LocalizationText.dictionary.Add("AchievementDescription14", "使用步枪猎杀 * 个动物。");
            LocalizationText.dictionary.Add("AchievementDescription15", "使用冲锋枪猎杀 * 个动物。");
            LocalizationText.dictionary.Add("AchievementDescription16", "使用散弹枪猎杀 * 个动物。");
            LocalizationText.dictionary.Add("AchievementDescription17", "使用手枪猎杀 * 个动物。");
            LocalizationText.dictionary.Add("AchievementDescription18", "购买 * 把武器。");
            LocalizationText.dictionary.Add("AchievementDescription19", "升级武器 * 次。");
            LocalizationText.dictionary.Add("AchievementDescription20", "升满 * 把武器。");
            LocalizationText.dictionary.Add("AchievementDescription21", "获得 * 个特殊武器。");
            LocalizationText.dictionary.Add("AchievementDescription22", "在猎人试炼里完成 * 个专家任务。");

            // These tips contain no '#' marker, unlike several English and Spanish ones. Because
            // this class never splits on '#', the difference affects only code outside it that
            // looks for the marker.
            LocalizationText.dictionary.Add("LoadingTips1", "升级武器可以使狩猎变得更加容易。");
            LocalizationText.dictionary.Add("LoadingTips2", "狩猎高手，可以不用热力镜击中肺部。");
            LocalizationText.dictionary.Add("LoadingTips3", "要有耐心，有时候猎物会藏在隐蔽的地方。");
            LocalizationText.dictionary.Add("LoadingTips4", "赏金猎杀可以获得大量的钱财。");
            LocalizationText.dictionary.Add("LoadingTips5", "特殊武器不仅威力巨大， 而且看起来很酷。");
            LocalizationText.dictionary.Add("LoadingTips6", "击中头部，肺部，心脏或者大脑会获得更大的伤害。");
            LocalizationText.dictionary.Add("LoadingTips7", "有时候，武器会打折的哦。");
            LocalizationText.dictionary.Add("LoadingTips8", "商店里面点击武器，可以看到更多的细节。");
            LocalizationText.dictionary.Add("LoadingTips9", "完成成就还可以获得秘银。");
            LocalizationText.dictionary.Add("LoadingTips10", "冷却剂可以立即冷却过热的热力镜。");
            LocalizationText.dictionary.Add("LoadingTips11", "眩晕弹可以让动物产生一定的眩晕。");
            LocalizationText.dictionary.Add("LoadingTips12", "心脏击中只有在热力镜下才能完成。");
            LocalizationText.dictionary.Add("LoadingTips13", "热力镜可以帮助你在夜晚更容易的找到你的猎物。");
            LocalizationText.dictionary.Add("LoadingTips14", "冲锋枪在瞄准镜下可以更容易获得更多伤害。");
            LocalizationText.dictionary.Add("LoadingTips15", "完成猎人试炼可以提高你的等级，并且解锁更多的任务。");
            LocalizationText.dictionary.Add("LoadingTips16", "同一个场景中会出现不同的动物，请注意你的猎杀对象。");
            LocalizationText.dictionary.Add("LoadingTips17", "试试手枪，他会带来不一样的体验。");
            LocalizationText.dictionary.Add("LoadingTips18", "高品质的武器带来的奖励更多。");
            LocalizationText.dictionary.Add("LoadingTips19", "升级车辆，可以提高车辆的抗震性。");

            LocalizationText.dictionary.Add("Loading", "加载中...");
            LocalizationText.dictionary.Add("BtnOption", "设置");
            LocalizationText.dictionary.Add("BtnBack", "返回");
            LocalizationText.dictionary.Add("BtnPlay", "开始任务");
            LocalizationText.dictionary.Add("BtnDailyTask", "每日任务");
            LocalizationText.dictionary.Add("BtnFree", "免费");
            LocalizationText.dictionary.Add("BtnSales", "我的武器");
            LocalizationText.dictionary.Add("BtnContinue", "继续");
            LocalizationText.dictionary.Add("BtnGoHunting", "准备狩猎");
            LocalizationText.dictionary.Add("BtnUpgrade", "升级");
            LocalizationText.dictionary.Add("BtnSpeedUp", "加速");
            LocalizationText.dictionary.Add("BtnORV", "越野车");
            LocalizationText.dictionary.Add("BtnTVG", "热视镜");
            LocalizationText.dictionary.Add("BtnRifles", "狙击枪");
            LocalizationText.dictionary.Add("BtnShotguns", "散弹枪");
            LocalizationText.dictionary.Add("BtnAssaultRifles", "冲锋枪");
            LocalizationText.dictionary.Add("BtnPistols", "手枪");
            LocalizationText.dictionary.Add("BtnSpecialWeapon", "特殊武器");
            LocalizationText.dictionary.Add("BtnOk", "确认");
            LocalizationText.dictionary.Add("BtnView", "查看");
            LocalizationText.dictionary.Add("BtnCancel", "取消");
            // BtnContinue, BtnProceed and BtnResume all hold the same text in this branch.
            // Distinct keys may share a value, and only keys have to be unique for Add to succeed.
            LocalizationText.dictionary.Add("BtnProceed", "继续");
            LocalizationText.dictionary.Add("BtnFillEnergy", "15 补满体力");
            LocalizationText.dictionary.Add("GetMoreEnergy", "获得更多的体力");
            LocalizationText.dictionary.Add("BtnYes", "是");
            LocalizationText.dictionary.Add("BtnNo", "否");
            LocalizationText.dictionary.Add("BtnWait", "等待");
            LocalizationText.dictionary.Add("BtnStart", "开始");
            LocalizationText.dictionary.Add("BtnRetry", "重试");
            LocalizationText.dictionary.Add("BtnExit", "退出");
            LocalizationText.dictionary.Add("BtnResume", "继续");
            LocalizationText.dictionary.Add("BtnNext", "下一关");
            LocalizationText.dictionary.Add("BtnThanks", "不需要");
            LocalizationText.dictionary.Add("BtnUseIt", "使用");
            LocalizationText.dictionary.Add("BtnClaim", "领取");
            LocalizationText.dictionary.Add("BtnEquipIt", "装备上");
            LocalizationText.dictionary.Add("BtnClose", "关闭");
            LocalizationText.dictionary.Add("BtnClaimNow", "马上领取");
            LocalizationText.dictionary.Add("BtnOFF", "关");
            LocalizationText.dictionary.Add("BtnON", "开");
            LocalizationText.dictionary.Add("BtnThermal", "热感应器");
            LocalizationText.dictionary.Add("BtnReload", "补充弹药");
            // Unlike the other keys, this one contains a space, and only the Chinese branch adds
            // it. Under Language_EN or Language_SP, GetLocalizeTextByKey("Double Reward", x)
            // returns x. A caller passing "DoubleReward" without the space gets the fallback in
            // every language.
            LocalizationText.dictionary.Add("Double Reward", "双倍奖励");
            LocalizationText.dictionary.Add("Sale", "热销");
            LocalizationText.dictionary.Add("Lv", "等级:");
            LocalizationText.dictionary.Add("About", "关于");
            LocalizationText.dictionary.Add("Options", "设置");
            LocalizationText.dictionary.Add("Music", "音乐");
            LocalizationText.dictionary.Add("Sound", "音效");
            LocalizationText.dictionary.Add("Level", "等级 ");
            LocalizationText.dictionary.Add("LevelUp", "升级");
            LocalizationText.dictionary.Add("Buy", "购买");
            LocalizationText.dictionary.Add("Left", "剩余");

            LocalizationText.dictionary.Add("Pause", "暂停");
            LocalizationText.dictionary.Add("HuntFail", "猎杀失败");
            LocalizationText.dictionary.Add("UseSummonerTips", "使用一个动物召唤剂来继续捕杀！");
            LocalizationText.dictionary.Add("SummonerNotEnoughTips", "动物召唤剂不够了，需要购买一个来继续捕杀吗？");

            LocalizationText.dictionary.Add("Mission", "任务");
            LocalizationText.dictionary.Add("MissionFail", "任务失败");
            LocalizationText.dictionary.Add("MissionComplete", "任务完成");
            LocalizationText.dictionary.Add("MissionOkTips", "猎杀武器准备完毕。[00ff00]开始狩猎！[-]");
            LocalizationText.dictionary.Add("MissionNoOkTips", "猎杀武器 [ff0000]达不到[-] 要求！");

            // Values such as this one and Achievement below contain an inner space between the two
            // characters. It is stored as written and returned unchanged.
            LocalizationText.dictionary.Add("Reward", "奖 励");
            LocalizationText.dictionary.Add("HuntGearStore", "狩猎商店");
            LocalizationText.dictionary.Add("SelectGearTips", "选择一个武器查看更多细节......");
            LocalizationText.dictionary.Add("ArriveTime", "到达时间");
            LocalizationText.dictionary.Add("Achievement", "成 就");
            LocalizationText.dictionary.Add("AchievementUnlock", "成就解锁");
            LocalizationText.dictionary.Add("AchievementComplete", "成就完成");
            LocalizationText.dictionary.Add("AchievementFinish", "你已经领取了所有的奖励！");
            LocalizationText.dictionary.Add("RewardGetInfo", "完成成就来领取奖励");
            LocalizationText.dictionary.Add("SpecialOffer", "劲爆优惠");
            LocalizationText.dictionary.Add("Unfinished", "未完成");
            LocalizationText.dictionary.Add("Warning", "警告");
            LocalizationText.dictionary.Add("WarningTipsMustRequire", "没有使用推荐的武器，这个任务将很难完成。");
            LocalizationText.dictionary.Add("WarningTips", "这个任务下面这些武器。");
            LocalizationText.dictionary.Add("WeaponChange", "更换武器");
            LocalizationText.dictionary.Add("WeaponUpgrade", "武器升级");
            // The \n escape puts a real newline character into this value, so the Chinese label
            // spans two lines while the English and Spanish ones are a single line. Code that
            // measures or splits the returned string sees a newline only under Language_ZH.
            LocalizationText.dictionary.Add("GogglesUpgrade", "热力镜\n升级");
            LocalizationText.dictionary.Add("TruckUpgrade", "卡车升级");
            LocalizationText.dictionary.Add("HuntingPassFull", "猎杀通行证已经满了！");
            LocalizationText.dictionary.Add("RequireHuntingPass", "猎杀需要通行证！");
            LocalizationText.dictionary.Add("ReceiveOne", "有会收到一个，在：");
            LocalizationText.dictionary.Add("RnergyFull", "你的体力满了！");
            LocalizationText.dictionary.Add("ChangeTVD", "更换热力镜");
            LocalizationText.dictionary.Add("ChangeTVDTips", "哦，不好，你需要换一个更好的热力镜，使用现在这个，狩猎会非常困难。");
            LocalizationText.dictionary.Add("ChangeWeapon", "更换武器");
            LocalizationText.dictionary.Add("ChangeWeaponTips", "哦，不好，你需要换一把更好的武器，使用现在这个，狩猎会非常困难。");

            LocalizationText.dictionary.Add("NeedCash", "现金不够！");
            LocalizationText.dictionary.Add("NeedDiamond", "钻石不够！");
            LocalizationText.dictionary.Add("Cost", "花费：");

            LocalizationText.dictionary.Add("ArrivesIn", "到达时间：");
            LocalizationText.dictionary.Add("GearTransit", "你的设备在运输途中!现在得到它?");

            LocalizationText.dictionary.Add("HeartBonus", " 击中心脏奖励");
            LocalizationText.dictionary.Add("BrainBonus", " 击中脑部奖励");
            LocalizationText.dictionary.Add("LungBonus", " 击中肺部奖励");
            LocalizationText.dictionary.Add("QualityBonus", "武器品质奖励： ");
            LocalizationText.dictionary.Add("OrganShotBonus", "击中要害奖励： ");
            LocalizationText.dictionary.Add("MissionObjective", "任务目标");
            LocalizationText.dictionary.Add("GrenadesNotEnough", "眩晕手榴弹不够了。");
            LocalizationText.dictionary.Add("GrenadesNotEnoughTips", "眩晕手榴弹会发出巨大的声响，使猎物眩晕。");
            LocalizationText.dictionary.Add("CoolantNotEnough", "冷却剂不够！");
            LocalizationText.dictionary.Add("CoolantNotEnoughTips", "冷却剂可以立即使过热的热力镜冷却，并立即可以使用。");

            // Here the three bundle keys get texts of their own instead of echoing the key as the
            // other two branches do. So a caller using the key as its fallback shows the same text
            // under English and Spanish, but different text under Chinese.
            LocalizationText.dictionary.Add("AR_1_S1", "突击抢礼包");
            LocalizationText.dictionary.Add("Rifile_1_S1", "来福枪礼包");
            LocalizationText.dictionary.Add("Shotgun_2_S1", "散弹枪礼包");
			
            LocalizationText.dictionary.Add("HuntingSuppliesPack", "狩猎礼包");
            LocalizationText.dictionary.Add("LegdaryHunterPack", "传奇猎人礼包");
            LocalizationText.dictionary.Add("NewbiePack", "新手礼包");
            // FreeGift1 to FreeGift3 exist here with the same numbering as in the other branches,
            // so an index within 1..3 finds an entry under any language.
            LocalizationText.dictionary.Add("FreeGift1", "在线1小时礼包");
            LocalizationText.dictionary.Add("FreeGift2", "在线8小时礼包");
            LocalizationText.dictionary.Add("FreeGift3", "在线24小时礼包");
            LocalizationText.dictionary.Add("NewbiePackDetail", "新手礼包包含很多有有用的道具，购买他，可以猎杀更多的猎物，获得更多的奖励。");

            LocalizationText.dictionary.Add("StunGrenade", "眩晕手榴弹");
            LocalizationText.dictionary.Add("EfficientCoolant", "冷却剂");
            LocalizationText.dictionary.Add("AnimalSummoner", "动物召唤剂");

            LocalizationText.dictionary.Add("Gems", "秘银");
            LocalizationText.dictionary.Add("Cash", "现金");
            LocalizationText.dictionary.Add("NotEnoughGem", "没有足够的秘银！");
            LocalizationText.dictionary.Add("NotEnoughCash", "没有足够的现金！");
            LocalizationText.dictionary.Add("Equip", "装备");
            LocalizationText.dictionary.Add("Equiped", "已装备");
            LocalizationText.dictionary.Add("Owned", "已拥有");

            LocalizationText.dictionary.Add("ModeFit", "适合难度： ");
            LocalizationText.dictionary.Add("Time", "时间：");
            LocalizationText.dictionary.Add("ArrivesTime", "到达时间： ");
            LocalizationText.dictionary.Add("HasArrived", "设备已到！");
            LocalizationText.dictionary.Add("UpgradeFinished", "满 级");
            // The asterisk sits between characters with no spaces. Replacing it with 12 gives
            // '在12级解锁。', so the same plain substitution used for the English text also works here.
            LocalizationText.dictionary.Add("UnlockLevel", "在*级解锁。");

            LocalizationText.dictionary.Add("BountyHunt", "赏金猎杀");
            LocalizationText.dictionary.Add("TrialsHunt", "猎手试炼");
            LocalizationText.dictionary.Add("DangerousHunt", "惊险猎杀");
            LocalizationText.dictionary.Add("ChallengeHunt", "挑战猎杀");

            LocalizationText.dictionary.Add("WeaponEquippedTips", "你已经装备了最适合你的武器。");
            LocalizationText.dictionary.Add("UpgradeTime", "升级时间");
            LocalizationText.dictionary.Add("UpgradeTimeTips", "猎手，也许你需要升级你的武器或者购买更厉害的武器，这样会使你更容易去猎杀那些动物。");
            LocalizationText.dictionary.Add("UpgradeTimeNo", "不需要，我试试！");

            LocalizationText.dictionary.Add("YouHaveGot", "你已经拥有");
            LocalizationText.dictionary.Add("ExitGame", "退出游戏");
            LocalizationText.dictionary.Add("SureExit", "确定退出游戏吗？");

            LocalizationText.dictionary.Add("OrganShotTips", "要害射击提示");
            LocalizationText.dictionary.Add("OrganShotTipsDetail", "不好，你刚刚没有打到，请耐心点，瞄准动物的要害一击射杀！");
            LocalizationText.dictionary.Add("DailyBouns", "每日奖励");
            LocalizationText.dictionary.Add("Today", "今天");
            LocalizationText.dictionary.Add("TodayRewards", "今日奖励");
            LocalizationText.dictionary.Add("ClaimBonusTips", "你已经领取了今日奖励。");
            LocalizationText.dictionary.Add("ComeBackTips", "记得每天回来领取你的奖励！");

            // Same two markers as the English entry, with no spaces around them. Replacing '*'
            // with 3 and '#' with the Zebra value from this branch gives '射杀3个斑马'.
            LocalizationText.dictionary.Add("KillAnimalInfo", "射杀*个#");
            // Unlike the English value, this one starts with no space and has no brackets.
            // Replacing '*' with the Lung value from this branch gives '需要命中肺部', so a caller
            // appending it after KillAnimalInfo gets no separating space under Language_ZH.
            LocalizationText.dictionary.Add("WithBodyShot", "需要命中*");
            LocalizationText.dictionary.Add("NetworkError", "网络错误");
            LocalizationText.dictionary.Add("NetworkErrorTips", "下载失败了由于网络错误。请检查你的网络连接并重试。");

            LocalizationText.dictionary.Add("NewMissionsUnlocked", "新任务解锁");
            LocalizationText.dictionary.Add("NewMissionsUnlockedTips", "恭喜你!你已经通过了所有猎人的试验。提高你的技能迎接新的任务吧！");

            LocalizationText.dictionary.Add("Notification", "通 知");
            LocalizationText.dictionary.Add("NotificationHuntPassFull", "狩猎通行证满的时候是否需要通知？");
            LocalizationText.dictionary.Add("NotificationUpgradeFinished", "升满级的时候是否需要通知？");
            LocalizationText.dictionary.Add("ComeBack", "欢迎回来，更多的任务等你来完成！");
            LocalizationText.dictionary.Add("GearUpgradeFinished", "你的狩猎设备已升至满级！");
            LocalizationText.dictionary.Add("Atlas-35", "G36冲锋枪");
            LocalizationText.dictionary.Add("RatonArbiter", "M16冲锋枪");
            LocalizationText.dictionary.Add("ZMTJudgementDay", "AK47冲锋枪");
            LocalizationText.dictionary.Add("WindwalkerMk.II", "P90冲锋枪");
            LocalizationText.dictionary.Add("GrendelShadow", "MP7冲锋枪");
            LocalizationText.dictionary.Add("PhantomPPK", "勃朗宁手枪");
            LocalizationText.dictionary.Add("RatonEagle", "沙漠之鹰");
            LocalizationText.dictionary.Add("AtlasHummingBird", "吉亚特FR-F1");
            LocalizationText.dictionary.Add("PhantomGladiator", "沙科TRG狙击枪");
            LocalizationText.dictionary.Add("ShadowalkerS3", "赫克勒·科赫PSG1");
            LocalizationText.dictionary.Add("RatonValkyrie", "M24狙击枪");

            LocalizationText.dictionary.Add("NighthawkD27", "贝尔塔95M型");
            LocalizationText.dictionary.Add("PhantomBlackarrow", "M40A1狙击枪");
            LocalizationText.dictionary.Add("AtlasRaven", "赫克勒-科赫MSG90");
            LocalizationText.dictionary.Add("RatonK300", "M870P霰弹枪");
            LocalizationText.dictionary.Add("AtlasDragonfire", "M1887霰弹枪");
            LocalizationText.dictionary.Add("RatonKiller", "1300式霰弹枪");
            LocalizationText.dictionary.Add("CoronaGreywolf", "雷明登11-87霰弹枪");
            LocalizationText.dictionary.Add("RagnarokRPG-7", "RPG-7火箭筒");
            LocalizationText.dictionary.Add("Dragonslayer", "Super-V");
            LocalizationText.dictionary.Add("SidewinderRed", "喋血DP-12");
            LocalizationText.dictionary.Add("EagleEyeTypeII", "鹰眼II型");
            LocalizationText.dictionary.Add("SkylineRS-313", "天际RS-313");
            LocalizationText.dictionary.Add("LandCrusher", "撼路者");
            LocalizationText.dictionary.Add("MaxDamage", "最大伤害");
            LocalizationText.dictionary.Add("Damage", "伤害");
            LocalizationText.dictionary.Add("Stability", "稳定度");
            LocalizationText.dictionary.Add("Zoom", "镜头");
            LocalizationText.dictionary.Add("MagazineCapacity", "弹药容量");
            LocalizationText.dictionary.Add("Quality", "品质");
            LocalizationText.dictionary.Add("ReloadTime", "装载时间");
            LocalizationText.dictionary.Add("Damper", "减震器");
            LocalizationText.dictionary.Add("DamperDetail", "激活减震系统，可以极大的吸收震动，提高武器的稳定性。");
            LocalizationText.dictionary.Add("Spring", "弹簧");
            LocalizationText.dictionary.Add("SpringDetail", "先进的合金弹簧可以吸收震动，控制稳定。");
            LocalizationText.dictionary.Add("Duration", "持续时间");
            LocalizationText.dictionary.Add("DurationDetail", "升级内部的散热器，使得热力镜持续时间更长。");
            LocalizationText.dictionary.Add("ASpeed", "激活加速");
            LocalizationText.dictionary.Add("ASpeedDetail", "时间是最宝贵的，升级TVG，可以使激活更快！");
            LocalizationText.dictionary.Add("SingleShot", "单发");
            LocalizationText.dictionary.Add("BurstFire", "连发");
            LocalizationText.dictionary.Add("HighDamage", "伤害高");
            LocalizationText.dictionary.Add("LowDamage", "伤害低");
            LocalizationText.dictionary.Add("HighPower", "伤害极高");
            // These four trait keys are added only in this branch, while Bolt and Internal,
            // present in the other two branches, are not. A lookup for any of them therefore
            // depends on which language InitText loaded.
            LocalizationText.dictionary.Add("RecoilSmall", "后座力小");
            LocalizationText.dictionary.Add("HighPrecision", "精准度高");
            LocalizationText.dictionary.Add("LowPrecision", "精准度低");
            LocalizationText.dictionary.Add("Pump", "散射");
            LocalizationText.dictionary.Add("AOE", "范围伤害");
            LocalizationText.dictionary.Add("GrenadeLauncher", "火箭炮");
            LocalizationText.dictionary.Add("ThermalVisionGoggles", "热视镜");
            LocalizationText.dictionary.Add("Off-RoadVehicle", "越野车");

            LocalizationText.dictionary.Add("Advanced", "高 级");
            LocalizationText.dictionary.Add("Expert", "专家级");
            LocalizationText.dictionary.Add("All", "所有的");

            // YoungBear appears only in this branch and shares its value with Bear below. Distinct
            // keys may hold identical text, as PolarBear and OldPolarBear also do further down.
            LocalizationText.dictionary.Add("YoungBear", "熊");
            LocalizationText.dictionary.Add("Gemsbok", "长角羚");
            LocalizationText.dictionary.Add("YoungGemsbok", "幼年长角羚");
            LocalizationText.dictionary.Add("ElderGemsbok", "成年长角羚");
            LocalizationText.dictionary.Add("Kudu", "捻角羚");
            LocalizationText.dictionary.Add("YoungKudu", "幼年捻角羚");
            LocalizationText.dictionary.Add("ElderKudu", "成年捻角羚");
            LocalizationText.dictionary.Add("Zebra", "斑马");
            LocalizationText.dictionary.Add("YoungZebra", "幼年斑马");
            LocalizationText.dictionary.Add("ElderZebra", "成年斑马");
            LocalizationText.dictionary.Add("Wolf", "狼");
            LocalizationText.dictionary.Add("YoungWolf", "幼年狼");
            LocalizationText.dictionary.Add("ElderWolf", "成年狼");
            LocalizationText.dictionary.Add("BlackWolf", "黑狼");
            LocalizationText.dictionary.Add("WhiteWolf", "白狼");
            LocalizationText.dictionary.Add("WhiteWolfKing", "白狼王");
            LocalizationText.dictionary.Add("GrayWolf", "灰狼");
            LocalizationText.dictionary.Add("YoungGrayWolf", "小灰狼");
            LocalizationText.dictionary.Add("BrownWolf", "棕狼");
            LocalizationText.dictionary.Add("YoungBrownWolf", "幼年棕狼");
            LocalizationText.dictionary.Add("BlackSheep", "黑羊");
            LocalizationText.dictionary.Add("BrownSheep", "棕羊");
            LocalizationText.dictionary.Add("WhiteSheep", "白羊");
            LocalizationText.dictionary.Add("YoungWhiteSheep", "幼年白羊");
            LocalizationText.dictionary.Add("ElderWhiteSheep", "成年白羊");
            LocalizationText.dictionary.Add("Saharaoryx", "大羚羊");
            LocalizationText.dictionary.Add("YoungSaharaoryx", "幼年大羚羊");
            LocalizationText.dictionary.Add("ElderSaharaoryx", "成年大羚羊");
            LocalizationText.dictionary.Add("Elk", "麋鹿");
            LocalizationText.dictionary.Add("YoungElk", "幼年麋鹿");
            LocalizationText.dictionary.Add("ElderElk", "成年麋鹿");
            LocalizationText.dictionary.Add("Caribou", "驯鹿");
            LocalizationText.dictionary.Add("YoungCaribou", "幼年驯鹿");
            LocalizationText.dictionary.Add("ElderCaribou", "成年驯鹿");
            LocalizationText.dictionary.Add("Deer", "鹿");
            LocalizationText.dictionary.Add("YoungDeer", "幼年鹿");
            LocalizationText.dictionary.Add("ElderDeer", "成年鹿");
            LocalizationText.dictionary.Add("Half-hornDeerKing", "半角鹿王");
            LocalizationText.dictionary.Add("Lion", "狮子");
            LocalizationText.dictionary.Add("YoungLion", "幼狮");
            LocalizationText.dictionary.Add("LionWarchief", "狮王");
            LocalizationText.dictionary.Add("BigLion", "雄狮");
            LocalizationText.dictionary.Add("OldBigLion", "成年雄狮");

            LocalizationText.dictionary.Add("Bear", "熊");
            LocalizationText.dictionary.Add("BlackBear", "黑熊");

            LocalizationText.dictionary.Add("MutantBear", "突变熊");
            LocalizationText.dictionary.Add("BrownBear", "棕熊");

            LocalizationText.dictionary.Add("YoungBrownBear", "幼年棕熊");
            LocalizationText.dictionary.Add("ElderBrownBear", "成年棕熊");

            
            LocalizationText.dictionary.Add("BigBlackBear", "巨大黑熊");
            LocalizationText.dictionary.Add("BlackBearLord", "黑熊王");

            // PolarBear and OldPolarBear both return the same text in this branch. The table does
            // not require values to differ, so a caller cannot tell the two keys apart by their
            // Chinese text.
            LocalizationText.dictionary.Add("PolarBear", "白熊");
            LocalizationText.dictionary.Add("OldPolarBear", "白熊");
            LocalizationText.dictionary.Add("Cheetah", "猎豹");
            LocalizationText.dictionary.Add("YoungCheetah", "幼年猎豹");
            LocalizationText.dictionary.Add("ElderCheetah", "成年猎豹");
            LocalizationText.dictionary.Add("Eagle", "鹰");
            LocalizationText.dictionary.Add("Duck", "鸭子");
            LocalizationText.dictionary.Add("Fox", "狐狸");
            LocalizationText.dictionary.Add("SnowLeopard", "雪豹");

            LocalizationText.dictionary.Add("Brain", "脑部");
            LocalizationText.dictionary.Add("Heart", "心脏");
            LocalizationText.dictionary.Add("Head", "头部");
            LocalizationText.dictionary.Add("Lung", "肺部");
            LocalizationText.dictionary.Add("Neck", "颈部");
            LocalizationText.dictionary.Add("Body", "身体");
            LocalizationText.dictionary.Add("Leg", "腿部");
            LocalizationText.dictionary.Add("Tail", "尾巴");
            LocalizationText.dictionary.Add("Antler", "角");
        }
        else if (language == LocalizationText.GameLanguage.Language_SP)
        {
            // Spanish values include accented letters and the inverted marks ¿ and ¡, stored
            // directly in the literals. As in the other branches, each value is returned exactly
            // as written here.
            LocalizationText.dictionary.Add("TutorialStart", "Ok,[65ea37]Cazador aprendiz[-]. ¿Estás listo para tu prueba? Tráeme tu presa para probar tus habilidades.");
            LocalizationText.dictionary.Add("TutorialShowCase", "Este es tu objetivo. Ten cuidado, no rompas su hermoso ángulo.");
            LocalizationText.dictionary.Add("TutorialLookTurn", "Mueve tu dedo a la pantalla. Intenta encontrar tu objetivo.");
            LocalizationText.dictionary.Add("TutorialShot", "¡Apunta y dispara cuando estés listo!");
            LocalizationText.dictionary.Add("TutorialShotNext", "¡Buen tiro! Ahora derriba otro.");
            LocalizationText.dictionary.Add("TutorialShotWon", "Bien hecho. Has completado la prueba de actualización. Ahora eres un [65ea37]Cazador Avanzado[-]. ¡Felicitaciones!");
            LocalizationText.dictionary.Add("TutorialShotFail", "¡Uy, casi lo tenías! Concéntrate en tu objetivo e inténtalo de nuevo!");
            LocalizationText.dictionary.Add("TutorialReturnMainMenu", "Sin embargo, necesitas comprar un [65ea37]Rifle[-] para esta misión. Déjanos conseguir uno de la tienda de caza ahora.");
            LocalizationText.dictionary.Add("TutorialGoWeaponStore", "Presiona aquí para entrar en la tienda de artículos de Caza.");
            LocalizationText.dictionary.Add("TutorialSelectType", "Comprar un rifle de calidad es muy importante para un cazador.");
            LocalizationText.dictionary.Add("TutorialEquipWeapon", "Es un arma increíble. ¡Equípalo ahora y termina tu tarea!");
            LocalizationText.dictionary.Add("TutorialEquipWeaponReturn", "¡Listo para desplegar! Vamos a disparar algo ... Menos energético");
            LocalizationText.dictionary.Add("TutorialSelectMission", "¡Podrías mejorar tus habilidades en la misión final en Pruebas de Caza!");
            LocalizationText.dictionary.Add("TutorialOpenSight", "Presiona aquí para abrir tu vista. Facilitará la orientación de la cebra.");
            LocalizationText.dictionary.Add("TutorialChangeMission", "Tenemos muchas órdenes de compradores en todo el mundo.Finaliza las cazas de recompensa si necesitas más dinero.");
            LocalizationText.dictionary.Add("TutorialThermalGive", "Esta misión requiere Gafas de visión térmica a.k.a. TVG. Póntelo y obtén un tiro al pulmón.");
            LocalizationText.dictionary.Add("TutorialThermalClick", "Presiona a la visión térmica activa para detectar los órganos de la presa.");
            LocalizationText.dictionary.Add("TutorialThermalShot", "Apunta al pulmón, consigue una matar de un disparo.");
            LocalizationText.dictionary.Add("TutorialThermalGoWeapon", "OK. Por cierto, puedes mantener estas GVT. Echa un vistazo a ella en la tienda de equipo de caza.");
            LocalizationText.dictionary.Add("TutorialStunGrenade", "Puedes usar una granada de aturdimiento para aturdir animales, hace la caza más fácil.");
            LocalizationText.dictionary.Add("TutorialBatteryUse", "Las GVT están sobrecalentadas. Utiliza un refrigerante para que estén disponible inmediatamente.");
            LocalizationText.dictionary.Add("TutorialAttackTips", "Presiona el botón en el momento adecuado para eliminar tu objetivo.");
            LocalizationText.dictionary.Add("TutorialUpgradeTips", "Mejora tu arma para hacer la caza más fácil.");
            // The achievement keys again run 1 through 22 with one '*' each. A caller can build
            // the key from the same index under any language and replace '*' the same way.
            LocalizationText.dictionary.Add("AchievementDescription1", "Matar * Kudus.");
            LocalizationText.dictionary.Add("AchievementDescription2", "Matar * Cebras.");
            LocalizationText.dictionary.Add("AchievementDescription3", "Matar * Smilodons.");
            LocalizationText.dictionary.Add("AchievementDescription4", "Matar * Pájaros con un rifle de asalto.");
            LocalizationText.dictionary.Add("AchievementDescription5", "Usa * Granada de aturdimiento.");
            LocalizationText.dictionary.Add("AchievementDescription6", "Usa * Invocadores de animales.");
            LocalizationText.dictionary.Add("AchievementDescription7", "Usa * Refrigerante Eficiente.");
            LocalizationText.dictionary.Add("AchievementDescription8", "¡Llámame experto!, Finalizado * Misiones avanzadas en pruebas de caza.");
            LocalizationText.dictionary.Add("AchievementDescription9", "Matar * Animales en el desierto.");
            LocalizationText.dictionary.Add("AchievementDescription10", "Matar * Animales en Sabana.");
            LocalizationText.dictionary.Add("AchievementDescription11", "Matar * animales con disparo al corazón.");
            LocalizationText.dictionary.Add("AchievementDescription12", "Matar * Animales con disparo al pulmón.");
            LocalizationText.dictionary.Add("AchievementDescription13", "Mata * animales con disparo al cerebro.");
            LocalizationText.dictionary.Add("AchievementDescription14", "Obtener * matar con un rifle.");
            LocalizationText.dictionary.Add("AchievementDescription15", "Obtener * matar con un rifle de asalto.");
            LocalizationText.dictionary.Add("AchievementDescription16", "Obtener * matar con una escopeta.");
            LocalizationText.dictionary.Add("AchievementDescription17", "Obtener * Matar con una pistola.");
            LocalizationText.dictionary.Add("AchievementDescription18", "Comprar * Armas.");
            LocalizationText.dictionary.Add("AchievementDescription19", "Actualiza el arma * veces.");
            LocalizationText.dictionary.Add("AchievementDescription20", "Totalmente actualizado * arma.");
            LocalizationText.dictionary.Add("AchievementDescription21", "Obtener * Arma Especial.");
            LocalizationText.dictionary.Add("AchievementDescription22", "Finaliza * Misiones de expertos en pruebas de caza");


            LocalizationText.dictionary.Add("LoadingTips1", "Mejora tu arma para facilitar la caza.");
            LocalizationText.dictionary.Add("LoadingTips2", "Un cazador experto puede obtener tiro pulmonar sin imágenes térmicas.");
            // Spanish tips keep the '#' markers in places matching the English ones, often with a
            // space before them. Replacing '#' with ',' in 'Se paciente # a veces...' would
            // therefore leave a space before the comma.
            LocalizationText.dictionary.Add("LoadingTips3", "Se paciente # a veces tu presa puede esconderse detrás de una piedra o un árbol.");
            LocalizationText.dictionary.Add("LoadingTips4", "Haz una fortuna al terminar misiones de caza de bono.");
            LocalizationText.dictionary.Add("LoadingTips5", "Las armas especiales son extremadamente potentes # y extremadamente geniales.");
            LocalizationText.dictionary.Add("LoadingTips6", "Puedes repartir más daño cuando golpeas la cabeza # pulmón # corazón o cerebro.");
            LocalizationText.dictionary.Add("LoadingTips7", "Las armas en venta cambiarán cada semana.");
            LocalizationText.dictionary.Add("LoadingTips8", "Presiona el arma en la tienda para ver más detalles");
            LocalizationText.dictionary.Add("LoadingTips9", "Completar los logros es otra manera de ganar gemas.");
            LocalizationText.dictionary.Add("LoadingTips10", "El refrigerante puede enfriar instantáneamente tus Gafas de visión térmica sobrecalentadas.");
            LocalizationText.dictionary.Add("LoadingTips11", "La granada de aturdimiento puede hacer un ruido fuerte para que los animales se mareen.");
            LocalizationText.dictionary.Add("LoadingTips12", "El tiro del corazón se puede hacer solamente bajo visión termal.");
            LocalizationText.dictionary.Add("LoadingTips13", "Si puedes encontrar tu presa durante la noche# la imagen térmica te ayudará mucho.");
            LocalizationText.dictionary.Add("LoadingTips14", "Los rifles de asalto con mejores vistas facilitan repartir más daño.");
            LocalizationText.dictionary.Add("LoadingTips15", "Termina las pruebas de caza para mejorar tu nivel de cazador y desbloquear más misiones.");
            LocalizationText.dictionary.Add("LoadingTips16", "Los diferentes animales se mostrarán en la misma escena # asegúrate de la presa a la que disparas.");
            LocalizationText.dictionary.Add("LoadingTips17", "Prueba pistolas # que pueden sorprender.");
            LocalizationText.dictionary.Add("LoadingTips18", "Un Arma con mayor 'calidad' puede darte más recompensa.");
            LocalizationText.dictionary.Add("LoadingTips19", "Mejora tu vehículo todo terreno para aumentar la capacidad de absorción de impactos.");

            LocalizationText.dictionary.Add("Loading", "Cargando...");
            LocalizationText.dictionary.Add("BtnOption", "Opciones");
            LocalizationText.dictionary.Add("BtnBack", "Regresar");
            LocalizationText.dictionary.Add("BtnPlay", "JUGAR");
            LocalizationText.dictionary.Add("BtnFree", "GRATIS");
            LocalizationText.dictionary.Add("BtnSales", "Armas");
            LocalizationText.dictionary.Add("BtnContinue", "Continuar");
            LocalizationText.dictionary.Add("BtnGoHunting", "Ir a cazar");
            LocalizationText.dictionary.Add("BtnUpgrade", "Mejorar");
            LocalizationText.dictionary.Add("BtnSpeedUp", "Acelerar");
            LocalizationText.dictionary.Add("BtnORV", "ORV");
            LocalizationText.dictionary.Add("BtnTVG", "GVT");
            LocalizationText.dictionary.Add("BtnRifles", "Rifles");
            LocalizationText.dictionary.Add("BtnShotguns", "Escopetas");
            LocalizationText.dictionary.Add("BtnAssaultRifles", "Rifles de asalto");
            LocalizationText.dictionary.Add("BtnPistols", "Pistolas");
            LocalizationText.dictionary.Add("BtnSpecialWeapon", "Armas Especiales");
            LocalizationText.dictionary.Add("BtnOk", "OK");
            LocalizationText.dictionary.Add("BtnView", "Ver");
            LocalizationText.dictionary.Add("BtnCancel", "Cancelar");
            LocalizationText.dictionary.Add("BtnProceed", "Proceder");
            LocalizationText.dictionary.Add("BtnFillEnergy", "15 RELLENA TODA LA ENERGÍA");
            LocalizationText.dictionary.Add("GetMoreEnergy", "¡CONSIGE MÁS PASES DE CAZA!");
            LocalizationText.dictionary.Add("BtnYes", "Sí");
            LocalizationText.dictionary.Add("BtnNo", "No");
            LocalizationText.dictionary.Add("BtnWait", "Espera");
            LocalizationText.dictionary.Add("BtnStart", "Inicio");
            LocalizationText.dictionary.Add("BtnRetry", "Volver a intentar");
            LocalizationText.dictionary.Add("BtnExit", "Salir");
            LocalizationText.dictionary.Add("BtnResume", "Regresar");
            LocalizationText.dictionary.Add("BtnNext", "Siguiente");
            LocalizationText.dictionary.Add("BtnThanks", "No gracias");
            LocalizationText.dictionary.Add("BtnUseIt", "úsalo");
            LocalizationText.dictionary.Add("BtnClaim", "Reclamo");
            LocalizationText.dictionary.Add("BtnEquipIt", "¡Equípalo!");
            LocalizationText.dictionary.Add("BtnClose", "Cerca");
            LocalizationText.dictionary.Add("BtnClaimNow", "¡Reclama ahora!");
            LocalizationText.dictionary.Add("BtnOFF", "APAGADO");
            LocalizationText.dictionary.Add("BtnON", "ENCENDIDO");
            LocalizationText.dictionary.Add("BtnThermal", "Térmico");
            LocalizationText.dictionary.Add("BtnReload", "Recargar");
            LocalizationText.dictionary.Add("Sale", "Venta");
            LocalizationText.dictionary.Add("Lv", "Nvl.");
            LocalizationText.dictionary.Add("About", "ACERCA DE");
            LocalizationText.dictionary.Add("Options", "Opciones");
            LocalizationText.dictionary.Add("Music", "Música");
            LocalizationText.dictionary.Add("Sound", "Sonido");
            LocalizationText.dictionary.Add("Level", "Nivel ");
            LocalizationText.dictionary.Add("LevelUp", "SUBIR DE NIVEL");
            LocalizationText.dictionary.Add("Buy", "Comprar");
            LocalizationText.dictionary.Add("Left", "Izquierda");

            LocalizationText.dictionary.Add("Pause", "PAUSA");
            LocalizationText.dictionary.Add("HuntFail", "CACERÍA FALLIDA");
            // Whitespace before the call on this line and the next is only source layout. Both
            // entries are added like the others.
            LocalizationText.dictionary.Add("UseSummonerTips","Usa un invocador de animales para mantener tu progreso");
			LocalizationText.dictionary.Add("SummonerNotEnoughTips", "No tienes ningún invocador de animales. ¿Te gustaría comprar uno para mantener tu progreso?");
            LocalizationText.dictionary.Add("Mission", "Misión");
            LocalizationText.dictionary.Add("MissionFail", "Misión fallida");
            LocalizationText.dictionary.Add("MissionComplete", "Misión cumplida");
            LocalizationText.dictionary.Add("MissionOkTips", "¡EL EQUIPO DE LA CAZA ESTÁ PREPARADO!");
            LocalizationText.dictionary.Add("MissionNoOkTips", "¡Tu equipo de caza no está calificado!");

            LocalizationText.dictionary.Add("Reward", "Recompensa");
            LocalizationText.dictionary.Add("HuntGearStore", "Tienda de equipo de caza");
            LocalizationText.dictionary.Add("SelectGearTips", "Seleccione un tipo de equipo para más detalles…");
            LocalizationText.dictionary.Add("ArriveTime", "Tiempo de llegada");
            LocalizationText.dictionary.Add("Achievement", "Logro");
            LocalizationText.dictionary.Add("AchievementUnlock", "Logro desbloqueado");
            LocalizationText.dictionary.Add("AchievementComplete", "Logro Completo");
            LocalizationText.dictionary.Add("AchievementFinish", "¡Has reclamado TODOS sus Bonos!");
            LocalizationText.dictionary.Add("RewardGetInfo", "Completa el Logro para reclamar tu bono.");
            LocalizationText.dictionary.Add("SpecialOffer", "Ofertas especiales");
            LocalizationText.dictionary.Add("Unfinished", "Inconcluso");
            LocalizationText.dictionary.Add("Warning", "Advertencia");
            LocalizationText.dictionary.Add("WarningTipsMustRequire", "Esta misión será difícil sin el equipo recomendado.");
            LocalizationText.dictionary.Add("WarningTips", "Esta misión requiere el siguiente equipo.");
            LocalizationText.dictionary.Add("WeaponChange", "Cambio de armas");
            LocalizationText.dictionary.Add("WeaponUpgrade", "Actualización de armas");
            LocalizationText.dictionary.Add("GogglesUpgrade", "Actualización de gafas");
            LocalizationText.dictionary.Add("TruckUpgrade", "Actualización del camión");
            LocalizationText.dictionary.Add("HuntingPassFull", "¡Tu pase de caza está lleno!");
            LocalizationText.dictionary.Add("RequireHuntingPass", "¡La caza requiere pase!");
            LocalizationText.dictionary.Add("ReceiveOne", "Recibirás uno en:");
            LocalizationText.dictionary.Add("RnergyFull", "¡Tu energía está llena!");
            LocalizationText.dictionary.Add("ChangeTVD", "Cambiar TVD");
            LocalizationText.dictionary.Add("ChangeTVDTips", "Vaya, parece que puede que necesite un TVD mejor. La caza será extremadamente difícil con tu TVD actual.");
            LocalizationText.dictionary.Add("ChangeWeapon", "Cambiar arma");
            LocalizationText.dictionary.Add("ChangeWeaponTips", "Vaya, parece que necesitas una mejor arma. La caza será extremadamente difícil con tu arma actual.");

            LocalizationText.dictionary.Add("NeedCash", "Necesitas más dinero");
            LocalizationText.dictionary.Add("NeedDiamond", "Necesitas más DIAMANTES");
            LocalizationText.dictionary.Add("Cost", "Costo:");

            LocalizationText.dictionary.Add("ArrivesIn", "LLEGAS EN ");
            LocalizationText.dictionary.Add("GearTransit", "¡Tu equipo está en tránsito! ¿Conseguirlo ahora?");

            LocalizationText.dictionary.Add("HeartBonus", " Bono de corazón");
            LocalizationText.dictionary.Add("BrainBonus", " Bono de Cerebro");
            LocalizationText.dictionary.Add("LungBonus", " Bono de pulmón");
            LocalizationText.dictionary.Add("QualityBonus", "Bono de calidad: ");
            LocalizationText.dictionary.Add("OrganShotBonus", "Bono Tiro de Órgano: ");
            LocalizationText.dictionary.Add("MissionObjective", "OBJETIVO DE LA MISIÓN");
            LocalizationText.dictionary.Add("GrenadesNotEnough", "No queda ninguna granada de aturdimiento.");
            LocalizationText.dictionary.Add("GrenadesNotEnoughTips", "La granada de aturdimiento está diseñada para hacer un ruido fuerte para que los animales se mareen.");
            LocalizationText.dictionary.Add("CoolantNotEnough", "No queda ningún refrigerante eficiente.");
            LocalizationText.dictionary.Add("CoolantNotEnoughTips", "El refrigerante puede enfriar instantáneamente tus GVT sobrecalentadas y hacer que la visión termal esté disponible inmediatamente.");


            LocalizationText.dictionary.Add("AR_1_S1", "AR_1_S1");
            LocalizationText.dictionary.Add("Rifile_1_S1", "Rifile_1_S1");
            LocalizationText.dictionary.Add("Shotgun_2_S1", "Shotgun_2_S1");
			
            LocalizationText.dictionary.Add("HuntingSuppliesPack", "Paquete de Suministros de Caza");
            LocalizationText.dictionary.Add("LegdaryHunterPack", "Paquete de Cazador Legendario");
            LocalizationText.dictionary.Add("NewbiePack", "Paquete de novatos");
            LocalizationText.dictionary.Add("FreeGift1", "Regalo 1");
            LocalizationText.dictionary.Add("FreeGift2", "Regalo 2");
            LocalizationText.dictionary.Add("FreeGift3", "Regalo 3");
            LocalizationText.dictionary.Add("NewbiePackDetail", "Este paquete de novatos incluye todo lo que necesitas. Mata más con él y termina más búsquedas para ganar más dinero.");

            LocalizationText.dictionary.Add("StunGrenade", "Granada de aturdimiento");
            LocalizationText.dictionary.Add("EfficientCoolant", "Refrigerante Eficiente");
            LocalizationText.dictionary.Add("AnimalSummoner", "Animal Invocador");

            LocalizationText.dictionary.Add("Gems", "Gemas");
            LocalizationText.dictionary.Add("Cash", "Efectivo");
            LocalizationText.dictionary.Add("NotEnoughGem", "¡Gemas insuficientes!");
            LocalizationText.dictionary.Add("NotEnoughCash", "¡Dinero insuficiente!");
            LocalizationText.dictionary.Add("Equip", "Equipar");
            LocalizationText.dictionary.Add("Equiped", "Equipado");
            LocalizationText.dictionary.Add("Owned", "Propiedad");

            LocalizationText.dictionary.Add("ModeFit", "Ajuste: ");
            LocalizationText.dictionary.Add("Time", "Hora:");
            LocalizationText.dictionary.Add("ArrivesTime", "Tiempo de llegada: ");
            LocalizationText.dictionary.Add("HasArrived", "¡Has llegado!");
            // SpeedUpPrice exists only in this branch. Under Language_EN or Language_ZH, the
            // one-argument lookup returns an empty string for it, and InitText's Clear removes it
            // when switching away from Spanish.
            LocalizationText.dictionary.Add("SpeedUpPrice", "Precio de acelerar:");
            LocalizationText.dictionary.Add("UpgradeFinished", "MAX");
            LocalizationText.dictionary.Add("UnlockLevel", "Desbloquear en Nivel *.");

            LocalizationText.dictionary.Add("BountyHunt", "Caza de recompensas");
            LocalizationText.dictionary.Add("TrialsHunt", "Pruebas de Cacería");
            LocalizationText.dictionary.Add("DangerousHunt", "Cazas Peligrosas");
            LocalizationText.dictionary.Add("ChallengeHunt", "Desafío de caza");

            LocalizationText.dictionary.Add("WeaponEquippedTips", "El arma más adecuada que posees ha sido equipada.");
            LocalizationText.dictionary.Add("UpgradeTime", "Tiempo de actualización");
            LocalizationText.dictionary.Add("UpgradeTimeTips", "Cazador, tal vez deberías mejorar tu arma o ir a buscar una mejor. Será más fácil matar a tu presa.");
            LocalizationText.dictionary.Add("UpgradeTimeNo", "No, lo intentaré con más fuerza");

            LocalizationText.dictionary.Add("YouHaveGot", "Tienes");
            LocalizationText.dictionary.Add("ExitGame", "Salir del juego");
            LocalizationText.dictionary.Add("SureExit", "¿Estás seguro de dejar el juego?");

            LocalizationText.dictionary.Add("OrganShotTips", "Consejos para la toma de órganos");
            LocalizationText.dictionary.Add("OrganShotTipsDetail", "Vaya, has perdido el tiro. Se paciente. ¡Apunta al órgano específico de tu presa!");
            LocalizationText.dictionary.Add("DailyBouns", "BONO DIARIO");
            LocalizationText.dictionary.Add("Today", "Hoy");
            LocalizationText.dictionary.Add("TodayRewards", "RECOMPENSAS DE HOY");
            LocalizationText.dictionary.Add("ClaimBonusTips", "Has reclamado el bono de hoy.");
            LocalizationText.dictionary.Add("ComeBackTips", "¡REGRESA TODOS LOS DIAS PARA RECLAMAR TUS RECOMPENSAS!");

            LocalizationText.dictionary.Add("KillAnimalInfo", "Matar * #");
            LocalizationText.dictionary.Add("WithBodyShot", " Con un [65ea37]*[-] tiro.");

            // These Spanish entries store English text. The table has one branch per language and
            // no fallback to another branch, so whatever text is stored here is what Language_SP
            // returns for these keys.
            LocalizationText.dictionary.Add("NetworkError", "Network Error");
            LocalizationText.dictionary.Add("NetworkErrorTips", "Download failed due to network error.Please check your Internet connection and retry.");

            LocalizationText.dictionary.Add("NewMissionsUnlocked", "Nuevas misiones desbloqueadas");
            LocalizationText.dictionary.Add("NewMissionsUnlockedTips", "¡Felicitaciones! Has superado todas las Pruebas de caza. ¡Acentúa tus habilidades en nuevas misiones ahora!");


            // Notification and its two follow-up keys also hold English text under Language_SP. A
            // lookup returns them as stored, the same as for any other value.
            LocalizationText.dictionary.Add("Notification", "Notification");
            LocalizationText.dictionary.Add("NotificationHuntPassFull", "Would you like to receive notification when your Hunting Pass is full?");
            LocalizationText.dictionary.Add("NotificationUpgradeFinished", "Would you like to receive notification when upgrade finished?");
            LocalizationText.dictionary.Add("ComeBack", "¡Vuelve, más misiones te esperan para terminar!");
            LocalizationText.dictionary.Add("GearUpgradeFinished", "Tu actualización del equipo de caza ha terminado.");
            LocalizationText.dictionary.Add("Atlas-35", "Atlas-35");
            LocalizationText.dictionary.Add("RatonArbiter", "Arbitro de Raton");
            LocalizationText.dictionary.Add("ZMTJudgementDay", "ZMT día del juicio");
            LocalizationText.dictionary.Add("WindwalkerMk.II", "Caminante del Viento Mk.II");
            LocalizationText.dictionary.Add("GrendelShadow", "Sombra de Grendel");
            LocalizationText.dictionary.Add("PhantomPPK", "Fantasma PPK");
            LocalizationText.dictionary.Add("RatonEagle", "Raton Eagle");
            LocalizationText.dictionary.Add("AtlasHummingBird", "Atlas de Colibrí");
            LocalizationText.dictionary.Add("PhantomGladiator", "Gladiador fantasma");
            LocalizationText.dictionary.Add("ShadowalkerS3", "Sombrerero S3");
            LocalizationText.dictionary.Add("RatonValkyrie", "Raton Valkyrie");

            LocalizationText.dictionary.Add("NighthawkD27", "Chotacabras D27");
            LocalizationText.dictionary.Add("PhantomBlackarrow", "Fantasma Flecha negra");
            LocalizationText.dictionary.Add("AtlasRaven", "Atlas del Cuervo");
            LocalizationText.dictionary.Add("RatonK300", "Raton K300");
            LocalizationText.dictionary.Add("AtlasDragonfire", "Atlas de dragón de fuego");
            LocalizationText.dictionary.Add("RatonKiller", "Asesino de raton");
            LocalizationText.dictionary.Add("CoronaGreywolf", "Corona Lobo gris");
            LocalizationText.dictionary.Add("RagnarokRPG-7", "Ragnarok RPG-7");
            LocalizationText.dictionary.Add("Dragonslayer", "Cazador de dragones");
            LocalizationText.dictionary.Add("SidewinderRed", "Carrete Rojo");
            LocalizationText.dictionary.Add("EagleEyeTypeII", "Ojo de Águila Tipo II");
            LocalizationText.dictionary.Add("SkylineRS-313", "Línea del cielo RS-313");
            LocalizationText.dictionary.Add("LandCrusher", "Trituradora de tierra");
            LocalizationText.dictionary.Add("MaxDamage", "Máximo Daño");
            LocalizationText.dictionary.Add("Damage", "Dañar");
            LocalizationText.dictionary.Add("Stability", "Estabilidad");
            LocalizationText.dictionary.Add("Zoom", "Enfocar");
            LocalizationText.dictionary.Add("MagazineCapacity", "Capacidad de revista");
            LocalizationText.dictionary.Add("Quality", "Calidad");
            LocalizationText.dictionary.Add("ReloadTime", "Tiempo de recarga");
            LocalizationText.dictionary.Add("Damper", "Apagador");
            LocalizationText.dictionary.Add("DamperDetail", "El sistema activo de amortiguación de las vibraciones puede absorber significativamente los choques y mejorar la estabilidad del arma.");
            LocalizationText.dictionary.Add("Spring", "Primavera");
            LocalizationText.dictionary.Add("SpringDetail", "Los resortes de aleación avanzados en tu sistema de suspensión controlan el impacto y absorben los choques.");
            LocalizationText.dictionary.Add("Duration", "Duración");
            LocalizationText.dictionary.Add("DurationDetail", "Actualiza el disipador de calor interno, haz que tu visión térmica dure más tiempo antes de recalentarse.");
            LocalizationText.dictionary.Add("ASpeed", "Activar velocidad");
            LocalizationText.dictionary.Add("ASpeedDetail", "El tiempo es oro. Actualiza tus GVT para activar más rápido. No te pierdas la oportunidad.");
            LocalizationText.dictionary.Add("SingleShot", "Un solo tiro");
            LocalizationText.dictionary.Add("BurstFire", "Disparo rápido");
            LocalizationText.dictionary.Add("HighDamage", "Daño alto");
            LocalizationText.dictionary.Add("LowDamage", "Daño bajo");
            LocalizationText.dictionary.Add("HighPower", "Alto Voltaje");
            // Bolt and Internal are present in this branch as in the English one. Under
            // Language_SP, lookups for them succeed, while RecoilSmall and the other Chinese-only
            // trait keys return the fallback.
            LocalizationText.dictionary.Add("Bolt", "Huida");
            LocalizationText.dictionary.Add("Pump", "Bomba");
            LocalizationText.dictionary.Add("Internal", "Interno");

            LocalizationText.dictionary.Add("GrenadeLauncher", "Lanzagranadas");
            LocalizationText.dictionary.Add("ThermalVisionGoggles", "Gafas de visión térmica");
            LocalizationText.dictionary.Add("Off-RoadVehicle", "Vehículo todoterreno");


            LocalizationText.dictionary.Add("Advanced", "Avanzado");
            LocalizationText.dictionary.Add("Expert", "Experto");
            LocalizationText.dictionary.Add("All", "Todas");

            // Animal keys here match the English branch, including the Young and Elder variants. A
            // key composed from a prefix and a base name resolves the same way under Language_SP
            // as under Language_EN.
            LocalizationText.dictionary.Add("Gemsbok", "Gacela órice");
            LocalizationText.dictionary.Add("YoungGemsbok", "Gacela órice joven");
            LocalizationText.dictionary.Add("ElderGemsbok", "Gacela anciana");
            LocalizationText.dictionary.Add("Kudu", "Kudú");
            LocalizationText.dictionary.Add("YoungKudu", "Joven Kudú");
            LocalizationText.dictionary.Add("ElderKudu", "Kudú anciano");
            LocalizationText.dictionary.Add("Zebra", "Cebra");
            LocalizationText.dictionary.Add("YoungZebra", "Cebra joven");
            LocalizationText.dictionary.Add("ElderZebra", "Cebra anciana");
            LocalizationText.dictionary.Add("Wolf", "Lobo");
            LocalizationText.dictionary.Add("YoungWolf", "Lobo joven");
            LocalizationText.dictionary.Add("ElderWolf", "Lobo anciano");
            LocalizationText.dictionary.Add("BlackWolf", "Lobo negro");
            LocalizationText.dictionary.Add("GrayWolf", "Lobo gris");
            LocalizationText.dictionary.Add("YoungGrayWolf", "Lobo gris joven");
            LocalizationText.dictionary.Add("WhiteWolf", "Lobo blanco");
            LocalizationText.dictionary.Add("WhiteWolfKing", "Rey lobo blanco");
            LocalizationText.dictionary.Add("BrownWolf", "Lobo marrón");
            LocalizationText.dictionary.Add("YoungBrownWolf", "Lobo marrón joven");
            LocalizationText.dictionary.Add("BlackSheep", "Oveja negra");
            LocalizationText.dictionary.Add("BrownSheep", "Oveja café");
            LocalizationText.dictionary.Add("WhiteSheep", "Oveja blanca");
            LocalizationText.dictionary.Add("YoungWhiteSheep", "Oveja blanca joven");
            LocalizationText.dictionary.Add("ElderWhiteSheep", "Oveja blanca anciana");
            LocalizationText.dictionary.Add("Saharaoryx", "Sahara Oryx");
            LocalizationText.dictionary.Add("YoungSaharaoryx", "Oryx joven del Sáhara");
            LocalizationText.dictionary.Add("ElderSaharaoryx", "Sahara Oryx anciano");
            LocalizationText.dictionary.Add("Elk", "Alce");
            LocalizationText.dictionary.Add("YoungElk", "Joven alce");
            LocalizationText.dictionary.Add("ElderElk", "Alce anciano");
            LocalizationText.dictionary.Add("Caribou", "Caribú");
            LocalizationText.dictionary.Add("YoungCaribou", "Caribú joven");
            LocalizationText.dictionary.Add("ElderCaribou", "Caribú anciano");
            LocalizationText.dictionary.Add("Deer", "Ciervo");
            LocalizationText.dictionary.Add("YoungDeer", "Ciervo joven");
            LocalizationText.dictionary.Add("ElderDeer", "Ciervo anciano");
            LocalizationText.dictionary.Add("Half-hornDeerKing", "Medio-cuerno del rey ciervo");
            LocalizationText.dictionary.Add("Lion", "León");
            LocalizationText.dictionary.Add("YoungLion", "Cachorro de león");
            LocalizationText.dictionary.Add("LionWarchief", "Guerrero león");
            LocalizationText.dictionary.Add("BigLion", "Gran león");
            LocalizationText.dictionary.Add("OldBigLion", "Viejo gran león");
            LocalizationText.dictionary.Add("YoungBrownBear", "Oso marrón joven");
            LocalizationText.dictionary.Add("BrownBear", "Oso café");
            LocalizationText.dictionary.Add("ElderBrownBear", "Oso Marrón anciano");
            LocalizationText.dictionary.Add("BlackBear", "Oso negro");
            LocalizationText.dictionary.Add("Bear", "Oso");
            LocalizationText.dictionary.Add("MutantBear", "Oso mutante");
            LocalizationText.dictionary.Add("BigBlackBear", "Oso negro grande");
            LocalizationText.dictionary.Add("BlackBearLord", "Señor del oso negro");
            LocalizationText.dictionary.Add("PolarBear", "Oso polar");
            LocalizationText.dictionary.Add("OldPolarBear", "Viejo oso polar");
            LocalizationText.dictionary.Add("Cheetah", "Leopardo");
            LocalizationText.dictionary.Add("YoungCheetah", "Guepardo joven");
            LocalizationText.dictionary.Add("ElderCheetah", "Leopardo anciano");
            LocalizationText.dictionary.Add("Eagle", "Águila");
            LocalizationText.dictionary.Add("Duck", "Pato");
            LocalizationText.dictionary.Add("Fox", "Zorro");
            LocalizationText.dictionary.Add("SnowLeopard", "Leopardo de nieve");

            // The body-part keys are the same nine as in the other branches. Any part name a
            // caller substitutes into WithBodyShot can be looked up under all three languages.
            LocalizationText.dictionary.Add("Brain", "Cerebro");
            LocalizationText.dictionary.Add("Heart", "Corazón");
            LocalizationText.dictionary.Add("Head", "Cabeza");
            LocalizationText.dictionary.Add("Lung", "Pulmón");
            LocalizationText.dictionary.Add("Neck", "Cuello");
            LocalizationText.dictionary.Add("Body", "Cuerpo");
            LocalizationText.dictionary.Add("Leg", "Pierna");
            LocalizationText.dictionary.Add("Tail", "Cola");
            LocalizationText.dictionary.Add("Antler", "Cuerno");
        }
    }

    /// <summary>
    /// Returns the loaded text for key, or defValue when key is null, empty or absent. The
    /// IsNullOrEmpty test runs first and short-circuits. That matters because TryGetValue throws
    /// ArgumentNullException on a null key, and an empty key skips the table altogether. Example
    /// under Language_EN: ("BtnOk", "x") returns "OK"; under Language_SP, ("BtnDailyTask", "x")
    /// returns "x". If defValue is null, a miss returns null.
    /// </summary>
    public static string GetLocalizeTextByKey(string key, string defValue)
    {
        // Seeding result with defValue does not decide the miss case. TryGetValue sets its out
        // argument to null on a miss, so the explicit return of defValue below is what delivers
        // the fallback.
        string result = defValue;
        if (!string.IsNullOrEmpty(key) && LocalizationText.dictionary.TryGetValue(key, out result))
        {
            // On a hit the stored value is returned, and every value added by PutValueInDictionary
            // is a non-null literal. So a found key never yields null here.
            return result;
        }
        // Reached for a null or empty key and for a key not in the table. Both cases return the
        // caller's value unchanged, so the caller cannot tell them apart from this result alone.
        return defValue;
    }

    /// <summary>
    /// The same lookup without a caller fallback: null, empty or unknown keys give string.Empty. No
    /// value stored by PutValueInDictionary is empty, so an empty result means the key was not
    /// found for the loaded language. For example, GetLocalizeTextByKey("SpeedUpPrice") returns ""
    /// under Language_EN.
    /// </summary>
    public static string GetLocalizeTextByKey(string key)
    {
        string result = string.Empty;
        // As in the other overload, the null-or-empty test must come first, or a null key would
        // reach TryGetValue and throw. It also means an empty key returns string.Empty without
        // touching the table.
        if (!string.IsNullOrEmpty(key) && LocalizationText.dictionary.TryGetValue(key, out result))
        {
            return result;
        }
        // TryGetValue leaves result null on a miss, so returning string.Empty here, not result, is
        // what keeps this overload from ever returning null.
        return string.Empty;
    }

    /// <summary>
    /// No explicit numbers are given, so members take 0, 1 and 2 in declaration order: Language_ZH
    /// = 0, Language_EN = 1, Language_SP = 2. Reordering or inserting a member shifts these values.
    /// That changes what an unassigned CurLanguage (0) selects, and what any stored integer cast
    /// back to this type would mean.
    /// </summary>
    public enum GameLanguage
    {
        /// <summary>
        /// Value 0, the default of any GameLanguage field, including CurLanguage before it is
        /// assigned.
        /// </summary>
        Language_ZH,
        /// <summary>
        /// Value 1; its branch is the first one PutValueInDictionary tests.
        /// </summary>
        Language_EN,
        /// <summary>
        /// Value 2; its branch is the only one that adds SpeedUpPrice.
        /// </summary>
        Language_SP
    }
}
