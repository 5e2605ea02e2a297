/*
 * Keeps a persisted list of timed weapon entries, each holding a weapon name, a count, a source
 * tag and the UTC time at which it becomes due. Every change is written out through
 * PlayerDataManager as '#'-joined strings, and Read rebuilds the list from those strings and sorts
 * it again. The list stays sorted with the latest time first, so scans from the end meet the
 * earliest entries first. AlramManagerRegister finds the soonest entry still pending and
 * UpdateWaitTimeOk finds the earliest one already due, both against UTC shifted by
 * PlayerDataManager.ServerTimeDeviation milliseconds.
 */
using System.Collections.Generic;
using System;

public class ImportUpdateManager : Singleton<ImportUpdateManager>
{
	public class UpdateWeaponInfo : IComparable<UpdateWeaponInfo>
	{
		public int count;

		public string weaponName;

		public DateTime startTime;

		public string where;

		/// <summary>
		/// Orders by descending startTime, so Sort puts the latest entry at index 0 and the
		/// earliest at the end.
		/// </summary>
		public int CompareTo(UpdateWeaponInfo other)
		{
			if (this.startTime > other.startTime)
			{
				return -1;
			}
			if (this.startTime == other.startTime)
			{
				return 0;
			}
			return 1;
		}
	}

	private List<UpdateWeaponInfo> updateWeaponList = new List<UpdateWeaponInfo>();

	public void AddWeaponInfo(string weaponName, string where, int count, float second)
	{
		UpdateWeaponInfo updateWeaponInfo = new UpdateWeaponInfo();
		// second is an offset from now; a negative value makes the entry due at once.
		updateWeaponInfo.startTime = DateTime.UtcNow.AddSeconds(second);
		updateWeaponInfo.weaponName = weaponName;
		updateWeaponInfo.where = where;
		updateWeaponInfo.count = count;
		this.updateWeaponList.Add(updateWeaponInfo);
		// Sorting after each add keeps the descending order that the backward scans depend on.
		this.updateWeaponList.Sort();
		this.Save();
	}

	public long AlramManagerRegister(out UpdateWeaponInfo updateWeaponInfo)
	{
		// Walking back from the earliest entry, the first one still in the future is the soonest
		// pending. Example: entries at now+60 s, now+10 s and now−5 s sit in that order; index 2
		// fails the test, index 1 passes and about 10 is returned.
		for (int i = this.updateWeaponList.Count - 1; i > -1; i--)
		{
			if (this.updateWeaponList[i].startTime > DateTime.UtcNow.AddMilliseconds(PlayerDataManager.ServerTimeDeviation))
			{
				updateWeaponInfo = this.updateWeaponList[i];
				TimeSpan timeSpan = updateWeaponInfo.startTime - DateTime.UtcNow;
				// The seconds are truncated toward zero and measured from plain UtcNow, without
				// the deviation used in the test.
				return (long)timeSpan.TotalSeconds;
			}
		}
		// A null entry and -1 mean nothing is pending, which includes an empty list.
		updateWeaponInfo = null;
		return -1L;
	}

	public void DeletaWeaponInfo(UpdateWeaponInfo info)
	{
		for (int i = 0; i < this.updateWeaponList.Count; i++)
		{
			// Matches by reference, so only the exact object this class handed out is removed;
			// Save runs even when nothing matched.
			if (this.updateWeaponList[i] == info)
			{
				this.updateWeaponList.Remove(this.updateWeaponList[i]);
				break;
			}
		}
		this.Save();
	}

	public void DeletaWeaponInfo(string weaponName, int count)
	{
		for (int i = 0; i < this.updateWeaponList.Count; i++)
		{
			// Only the first entry with both the same name and the same count is removed.
			if (this.updateWeaponList[i].weaponName == weaponName && this.updateWeaponList[i].count == count)
			{
				this.updateWeaponList.Remove(this.updateWeaponList[i]);
				break;
			}
		}
		this.Save();
	}

	public bool isHaveWait(string weaponName, int count, out UpdateWeaponInfo info)
	{
		for (int i = 0; i < this.updateWeaponList.Count; i++)
		{
			UpdateWeaponInfo updateWeaponInfo = this.updateWeaponList[i];
			// Time is not checked, so a match may be pending or already due.
			if (updateWeaponInfo.weaponName == weaponName && updateWeaponInfo.count == count)
			{
				info = updateWeaponInfo;
				return true;
			}
		}
		info = null;
		return false;
	}

	public void Read()
	{
		this.updateWeaponList.Clear();
		int waitCount = PlayerDataManager.GetCurrentWeaponUpdateWaitCount();
		for (int i = 0; i < waitCount; i++)
		{
			string text = PlayerDataManager.GetCurrentWeaponUpdateStr(i);
			UpdateWeaponInfo updateWeaponInfo;
			// Records that fail to parse are skipped, so the list can end up shorter than the
			// stored count.
			if (this.ReadWeaponInfo(text, out updateWeaponInfo))
			{
				this.updateWeaponList.Add(updateWeaponInfo);
			}
		}
		// The stored order is not relied on; sorting restores the descending order.
		this.updateWeaponList.Sort();
	}

	public bool ReadWeaponInfo(string record, out UpdateWeaponInfo info)
	{
		UpdateWeaponInfo updateWeaponInfo = null;
		info = null;
		if (record == null)
		{
			return false;
		}
		char[] separator = new char[]
		{
			'#'
		};
		// The expected form is name#where#count#time; a '#' inside the name or the tag changes the
		// part count and the record is rejected.
		string[] parts = record.Split(separator);
		if (parts.Length != 4)
		{
			return false;
		}
		updateWeaponInfo = new UpdateWeaponInfo();
		// info is set before parsing finishes, so on a false return it may hold a partly filled
		// entry.
		info = updateWeaponInfo;
		if (!int.TryParse(parts[2], out updateWeaponInfo.count))
		{
			return false;
		}
		updateWeaponInfo.weaponName = parts[0];
		updateWeaponInfo.where = parts[1];
		if (!DateTime.TryParse(parts[3], out updateWeaponInfo.startTime))
		{
			return false;
		}
		return true;
	}

	public void Save()
	{
		// The count is stored first and then each entry by index; the time uses DateTime's default
		// string form, which ReadWeaponInfo parses back with DateTime.TryParse.
		int count = this.updateWeaponList.Count;
		PlayerDataManager.UpdateWeaponWaitCount(count);
		for (int j = 0; j < count; j++)
		{
			UpdateWeaponInfo info = this.updateWeaponList[j];
			PlayerDataManager.SaveCurrentWeaponUpdateStr(info.weaponName + "#" + info.where + "#" + info.count + "#" + info.startTime, j);
		}
	}

	public bool UpdateWaitTimeOk(out UpdateWeaponInfo info)
	{
		for (int i = this.updateWeaponList.Count - 1; i > -1; i--)
		{
			// Because the list is descending, the last entry is due whenever any entry is, so this
			// returns the earliest due entry.
			if (this.updateWeaponList[i].startTime <= DateTime.UtcNow.AddMilliseconds(PlayerDataManager.ServerTimeDeviation))
			{
				info = this.updateWeaponList[i];
				return true;
			}
		}
		info = null;
		return false;
	}
}
