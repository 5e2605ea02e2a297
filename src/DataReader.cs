/*
 * Static helpers that turn text assets under the Resources "Data/" folder into strings, lists,
 * dictionaries and typed rows. Most loaders pass the asset bytes through GetString, which undoes a
 * per-byte XOR before ASCII decoding, while a few named tables and the main file list are read as
 * raw ASCII. LoadImportData maps a comma-separated table with a header row onto public fields of T
 * by reflection. The LoadTable and LoadTableList overloads then index those rows by a string key,
 * and GetTableRow and GetTableList read such dictionaries back with an optional fallback key.
 */
using System;
using System.IO;
using System.Text;
using System.Reflection;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 载入数据的
/// </summary>
public static class DataReader{
	/// <summary>
	/// Anything that is not a TextAsset, including null, gives an empty string; otherwise the bytes
	/// are unmasked and decoded as ASCII.
	/// </summary>
	public static string GetString(object resource){
		TextAsset textAsset = resource as TextAsset;
		if (textAsset == null) {
			return string.Empty;
		}
		byte[] bytes = textAsset.bytes;
		for (int i = 0;i < bytes.Length; i++){
			int b = bytes[i];
			// Each byte is XORed with its index plus 5, so the mask depends on position: a byte
			// 0x48 at index 3 becomes 0x48 ^ 8 = 0x40. Applying the same step twice gives back the
			// input.
			bytes[i] = (byte)((i+5)^b);
		}
		string text = Encoding.ASCII.GetString(bytes);
		return text;
	}

	/// <summary>
	/// Same unmasking as GetString, but it writes into the caller's array, so afterwards the array
	/// holds the unmasked bytes and passing it in again would mask them once more.
	/// </summary>
	public static string GetStringBytes(byte[] bytes){
		for (int i = 0;i < bytes.Length; i++){
			int b = bytes[i];
			bytes[i] = (byte)((i+5)^b);
		}
		string text = Encoding.ASCII.GetString(bytes);
		return text;
	}

	/// <summary>
	/// Typed overload with the same steps as the object overload; a null asset gives an empty
	/// string.
	/// </summary>
	public static string GetString(TextAsset textAsset){
		if (textAsset == null) {
			return string.Empty;
		}
		byte[] bytes = textAsset.bytes;
		for (int i = 0;i < bytes.Length; i++){
			int b = bytes[i];
			bytes[i] = (byte)((i+5)^b);
		}
		return Encoding.ASCII.GetString(bytes);
	}

	public static List<T> GetTableList<T>(Dictionary<string , List<T>> table, string key) where T : class {
		return GetTableList<T>(table, key, null);
	}
	
	/// <summary>
	/// A null or empty key, or one not in the table, falls back to defaultKey. A null or empty
	/// defaultKey gives null, and a defaultKey absent from the table makes the indexer throw
	/// KeyNotFoundException.
	/// </summary>
	public static List<T> GetTableList<T>(Dictionary<string , List<T>> table, string key,string defaultKey) where T : class {
		List<T> listRet;
		if(string.IsNullOrEmpty(key) || !table.TryGetValue(key,out listRet)){
			return (string.IsNullOrEmpty(defaultKey)) ? null : table[defaultKey];
		}
		return listRet;
	}

	public static T GetTableRow<T>(Dictionary<string , T> table, string key) where T : class{
		return GetTableRow<T>(table, key, null);
	}

	/// <summary>
	/// Same lookup and fallback rules as GetTableList, for one row per key.
	/// </summary>
	public static T GetTableRow<T>(Dictionary<string , T> table, string key,string defaultKey) where T : class{
		T ret = null;
		if(string.IsNullOrEmpty(key) || !table.TryGetValue(key,out ret)){
			return (string.IsNullOrEmpty(defaultKey)) ? null : table[defaultKey];
		}
		return ret;
	}
	/// <summary>
	/// 载入资源动态载入依赖资源信息
	/// </summary>
	/// <returns>The dynamic load path.</returns>
	/// <param name="path">Path.</param>
	public static Dictionary<string,List<string>> LoadDynamicLoadPath(string path){
		// The file is a series of blocks: a region name line, a line count, then for each asset
		// its name, its dependency count and that many dependency lines. A missing asset gives an
		// empty dictionary.
		Dictionary<string,List<string>> regionDic = new Dictionary<string, List<string>>();
		TextAsset textAsset = Resources.Load("Data/"+path) as TextAsset;
		if(textAsset!=null){
			char[] newLine = new char[]{'\n'};
			// A file that ends with a newline gives no empty last line.
			string[] lines = GetString(textAsset).TrimEnd().Split(newLine);
			int lineCount = lines.Length;
			if(lineCount==0){
				return regionDic;
			}
			string regionName = string.Empty;
			string assetName = string.Empty;
			int assetCount = 0;
			int i = 0;
			int j = 0;
			int dependCount = 0;
			int k = 0;
			while(i < lineCount){
				regionName = lines[i++].Trim();
				// A short file indexes past the end.
				assetCount = int.Parse(lines[i++]);
				j = 0;
				while(j < assetCount){
					assetName = lines[i++].Trim();
					dependCount = int.Parse(lines[i++]);
					// assetCount counts lines, not assets: each asset takes two lines plus one per
					// dependency. With a count of 7, asset A with 2 dependencies moves j to 4 and
					// asset B with 1 dependency moves it to 7, ending the block.
					j+=2;
					k = 0;
					List<string> ABDepends = new List<string>();
					while(k < dependCount){
						ABDepends.Add(lines[i++].Trim());
						k++;
						j++;
					}
					// Region and asset names are joined with no separator, and a repeated key
					// throws from Dictionary.Add.
					regionDic.Add(regionName+assetName,ABDepends);
				}
			}
		}
		return regionDic;
	}

	public static List<T> LoadImportData<T>(string path){
		object resource = Resources.Load("Data/"+path);
		if (resource == null) {
			return null;
		}
		List<T> list = new List<T>();
		char[] newLine = new char[]{'\n'};
		string[] lines;
		// These four tables are stored unmasked and decoded straight as ASCII; every other path
		// goes through the XOR unmasking.
		if(path == "LevelData" || path == "AnimalData" || path == "WeaponData" || path =="PackageData"){
			TextAsset asset = resource as TextAsset;
			string str = Encoding.ASCII.GetString(asset.bytes);
			lines = str.Split(newLine);
		}else{
			lines = GetString(resource).Split(newLine);
		}
		int lineCount = lines.Length;
		if(lineCount==0){
			return null;
		}
		
		char[] comma = new char[]{','};
		string[] headers = lines[0].Split(comma);
		int columnCount = headers.Length;
		FieldInfo[] fields = new FieldInfo[columnCount];
		int i = 0;
		while(i < columnCount){
			// A header with no matching public field of T leaves a null entry, and that column is
			// skipped in every row.
			fields[i] = typeof(T).GetField(headers[i].Trim());
			i++;
		}
		i = 1;
		while(i < lineCount){
			string[] cells = lines[i].Split(comma);
			// Rows whose cell count differs from the header's are logged and left out, so the
			// result can hold fewer rows than the file has data lines.
			if(cells.Length!=columnCount){
				Debug.Log("1"+cells.Length+"   "+columnCount+"   "+i);
				Debug.LogError("erro!!!! get Value"+path);
			}else{
				// For a reference type default(T) is null, so each row is built with the
				// parameterless constructor.
				T row = default(T);
				if(row == null){
					row = Activator.CreateInstance<T>();
				}
				for (int j = 0; j < columnCount; j++){
					cells[j] = cells[j].Trim();
					object value = null;
					// Empty cells leave the field as the constructor set it. Enum cells are parsed
					// by name; others go through Convert.ChangeType to the field's type.
					if(!string.IsNullOrEmpty(cells[j]) && fields[j]!=null){
						if(fields[j].FieldType.IsEnum){
							try{
								value = Enum.Parse(fields[j].FieldType,cells[j]);
							}catch(Exception ){
								Debug.Log("Eroo!!!!!!!!!!"+path);
								Debug.Log(fields[j].Name);
								Debug.LogError(cells[j]);
							}
						}else{
							try{
								value = Convert.ChangeType(cells[j],fields[j].FieldType);
							}catch(Exception ){
								Debug.Log("Eroo!!!!!!!!!!"+path);
								Debug.Log(fields[j].Name);
								Debug.LogError(cells[j]);
							}
						}
						
						// If parsing failed, value stays null and null is written, which throws for
						// value-type fields.
						fields[j].SetValue(row,value);
					}	
				}
				list.Add(row);
			}
			i++;
		}
		return list;
	}

	/// <summary>
	/// Same table format and row rules as LoadImportData, but it always unmasks, trims headers in
	/// place and looks up the field once per cell.
	/// </summary>
	public static List<T> LoadImportData1<T>(string path){//去掉数据字符串的空格
		object resource = Resources.Load("Data/"+path);
		if (resource == null) {
			return null;
		}
		List<T> list = new List<T>();
		char[] newLine = new char[]{'\n'};
		string[] lines = GetString(resource).Split(newLine);
		int lineCount = lines.Length;
		if(lineCount==0){
			return null;
		}
		
		char[] comma = new char[]{','};
		string[] headers = lines[0].Split(comma);
		int columnCount = headers.Length;
		for (int k = 0; k < columnCount; k++){
			headers[k] = headers[k].Trim();
		}
		for (int i = 1; i < lineCount; i++){
			string[] cells = lines[i].Split(comma);
            if (cells.Length != columnCount)
            { 
                Debug.LogError("erro!!!! get Value" + path); 
            }
            else
            {
              
                T row = default(T);
                if (row == null)
                {
                    row = Activator.CreateInstance<T>();
                }
                for (int j = 0; j < columnCount; j++)
                {
                    FieldInfo field = typeof(T).GetField(headers[j]);
                    object value = null;
                    if (!string.IsNullOrEmpty(cells[j].Trim()) && field != null)
                    {
                        if (field.FieldType.IsEnum)
                        {
                            // Enum.Parse and Convert.ChangeType are not wrapped here, so one bad
                            // cell stops the whole load with an exception.
                            value = Enum.Parse(field.FieldType, cells[j]);
                        }
                        else
                        {
                            value = Convert.ChangeType(cells[j], field.FieldType);
                        }

                        field.SetValue(row, value);
                    }
                }
                list.Add(row);
            }
		}
		return list;
	}

	public static List<T> LoadImportDataJson<T>(string path){
		// Always returns null; no file is read.
		return null;
	}

	/// <summary>
	/// One value per line: after unmasking, each trimmed line is converted to T. A missing asset
	/// gives null, and a line that cannot be converted throws.
	/// </summary>
	public static List<T> LoadList<T>(string path){
		TextAsset textAsset = Resources.Load("Data/"+path) as TextAsset;
		if (textAsset == null) {
			return null;
		}
		char[] newLine = new char[]{'\n'};
		string[] lines = GetString(textAsset).TrimEnd().Split(newLine);
		int lineCount = lines.Length;
		List<T> list = new List<T>();
		for (int i = 0; i < lineCount; i++){
			// Each line is trimmed, so a trailing '\r' does not reach Convert.ChangeType; a final
			// newline gives no empty last line.
			T item = (T)Convert.ChangeType(lines[i].Trim(),typeof(T));
			list.Add(item);
		}
		return list;
	}

	public static List<AssetBase> LoadMainFileData(string path){
		object resource = Resources.Load("Data/"+path);
		if (resource == null) {
			return null;
		}
		List<AssetBase> list = new List<AssetBase>();
		char[] newLine = new char[]{'\n'};
		// This file is read unmasked as plain ASCII.
		string str = Encoding.ASCII.GetString((resource as TextAsset).bytes);
		string[] lines = str.Split(newLine);
		int lineCount = lines.Length;
		if(lineCount==0){
			return null;
		}
		
		char[] comma = new char[]{','};
		int columnCount = lines[0].Split(comma).Length;
		for (int i = 1; i < lineCount; i++){
			string[] cells = lines[i].Split(comma);
			if(cells.Length==columnCount){
				AssetBase asset = null;
				// The second column selects the class: a value containing "AssetBundles" makes a
				// BundleAsset, anything else a LocalAsset.
				if(cells[1].Contains("AssetBundles")){
					asset = Activator.CreateInstance(typeof(BundleAsset)) as AssetBase;
				}else{
					asset = Activator.CreateInstance(typeof(LocalAsset)) as AssetBase;
				}
				asset.AssetPath = cells[0].Trim();
				// Column layout is path, kind, keep-local flag, folder number, size, MD5. The kind
				// must be an AssetsType name and the bool and int columns must parse, or the load
				// throws.
				asset.Kind = (AssetsType)Enum.Parse(typeof(AssetsType), cells[1].Trim());
				asset.KeepLocalFile = bool.Parse(cells[2]);
				asset.FolderNumber = int.Parse(cells[3]);
				asset.Size = int.Parse(cells[4]);
				asset.Md5 = cells[5].Trim();
				// Init runs only after every field has been set.
				asset.Init();
				list.Add(asset);
			}else{
				Debug.LogError("erro!!!! get Value"+path);
			}
		}
		return list;
	}
	/// <summary>
	/// 载入开包附带资源
	/// </summary>
	/// <returns>The region resources.</returns>
	/// <param name="path">Path.</param>
	/// <param name="list">List.</param>
	public static Dictionary<string,List<string>> LoadRegionResources(string path,out List<RegionData> list){
		// Blocks are a region name, a tips line, a count, then that many asset names. The out list
		// gets one RegionData per block in file order and stays null when the asset is missing.
		Dictionary<string,List<string>> regionDic = new Dictionary<string, List<string>>();
		TextAsset textAsset = Resources.Load("Data/"+path) as TextAsset;
		list = null;
		if(textAsset!=null){
			char[] newLine = new char[]{'\n'};
			// A file that ends with a newline gives no empty last line.
			string[] lines = GetString(textAsset).TrimEnd().Split(newLine);
			int lineCount = lines.Length;
			if(lineCount==0){
				return regionDic;
			}
			list = new List<RegionData>();
			string regionName = string.Empty;
			string tips = string.Empty;
			int assetCount = 0;
			int i = 0;
			int j = 0;
			while(i < lineCount){
				regionName = lines[i++].Trim();
				// The tips line is kept as read, without trimming.
				tips = lines[i++];
				RegionData region = new RegionData();
				region.RegionName = regionName;
				region.Tips = tips;
				list.Add(region);
				assetCount = int.Parse(lines[i++]);
				List<string> assetNames = new List<string>();
				for (j = 0; j < assetCount; j++){
					assetNames.Add(lines[i++].Trim());
				}
				// A region name seen twice throws from Dictionary.Add.
				regionDic.Add(regionName,assetNames);
			}
		}
		return regionDic;
	}

	public static Dictionary<string, T> LoadTable<T>(string filePath, string keyField) where T : class
	{
		// Loads rows with LoadImportData and indexes them by the named string field.
		return LoadTable<T>(LoadImportData<T>(filePath), keyField);
	}

	/// <summary>
	/// 载入语言类数据文件
	/// </summary>
	/// <param name="path">Path.</param>
	/// <param name="dic">Dic.</param>
	public static void LoadTable (string path,out Dictionary<string,string> dic){
		object resource = Resources.Load ("Data/" + path);
		// dic stays null when the asset is missing or holds only a header line, so callers must
		// check it.
		dic = null;
		if (resource != null) {
			TextAsset textAsset = resource as TextAsset;
			char[] newLine = new char[]{'\n'};
			// A file that ends with a newline gives no empty last line.
			string[] lines = GetString(textAsset).TrimEnd().Split(newLine);
			int lineCount = lines.Length;
			if (lineCount == 0) {
				return;
			}
			char[] comma = new char[]{','};
			// Line 0 is the header: the data starts at line 1.
			int i = 1;
			while (i < lineCount) {
				if (dic == null)
					dic = new Dictionary<string,string>();
                // Only the first two cells are used, untrimmed: the line "greet,Hi, there" stores
                // key "greet" with value "Hi".
                string[] cells = lines[i].Split(comma);

				// Each line needs at least one comma. Duplicate keys throw.
				dic.Add(cells[0],cells[1]);
				
				i++;
			}
		}
	}

	public static Dictionary<string, T> LoadTable<T>(List<T> rows, string keyField) where T : class
	{
		// Rows are indexed by the value of the public field keyField, which must hold a string or
		// the cast throws. Rows with a null or empty key are skipped, an unknown field name gives
		// an empty dictionary, and a repeated key throws.
		Dictionary<string, T> dictionary = new Dictionary<string, T>(rows.Count);
		FieldInfo field = typeof(T).GetField(keyField);
		if (field != null)
		{
			for (int i = 0; i < rows.Count; i++)
			{
				T row = rows[i];
				string key = (string)field.GetValue(row);
				if (!string.IsNullOrEmpty(key))
				{
					dictionary.Add(key, row);
				}
			}
		}
		return dictionary;
	}

	/// <summary>
	/// Like the field-based overload, but the key of each row comes from keySelector.
	/// </summary>
	public static Dictionary<string, T> LoadTable<T>(string filePath, string keyField, Func<T, string> keySelector) where T : class
	{
		List<T> list = LoadImportData<T>(filePath);
		// A missing file gives null; an empty table an empty dictionary.
		if (list == null)
		{
			return null;
		}
		Dictionary<string, T> dictionary = new Dictionary<string, T>(list.Count);
		for (int i = 0; i < list.Count; i++)
		{
			T row = list[i];
			string key = keySelector.Invoke(row);
			if (!string.IsNullOrEmpty(key))
			{
				dictionary.Add(key, row);
			}
		}
		return dictionary;
	}

	/// <summary>
	/// Groups rows by the string field keyField, keeping row order inside each list; rows with an
	/// empty key are dropped and an unknown field gives an empty dictionary.
	/// </summary>
	public static Dictionary<string, List<T>> LoadTableList<T>(List<T> rows, string keyField) where T : class
	{
		Dictionary<string, List<T>> dictionary = new Dictionary<string, List<T>>();
		FieldInfo field = typeof(T).GetField(keyField);
		if (field != null)
		{
			for (int i = 0; i < rows.Count; i++)
			{
				T row = rows[i];
				string key = (string)field.GetValue(row);
				if (!string.IsNullOrEmpty(key))
				{
					List<T> list = null;
					// The first row for a key creates and registers its list; later rows append to
					// it.
					if (!dictionary.TryGetValue(key, out list))
					{
						list = new List<T>();
						dictionary.Add(key, list);
					}
					list.Add(row);
				}
			}
		}
		return dictionary;
	}

	public static Dictionary<string, List<T>> LoadTableList<T>(string filePath, string keyField) where T : class
	{
		// Loads rows with LoadImportData and groups them by keyField.
		return LoadTableList<T>(LoadImportData<T>(filePath), keyField);
	}

}
