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
	/// The byte at index i is XORed with (i+5) truncated to a byte, so index 0 uses 5 and index 251
	/// uses 0. The TextAsset's byte array is rewritten in place before it is read as ASCII.
	/// </summary>
	public static string GetString(object resource){
		TextAsset textAsset = resource as TextAsset;
		if (textAsset == null) {
			return string.Empty;
		}
		byte[] bytes = textAsset.bytes;
		for (int i = 0;i < bytes.Length; i++){
			int b = bytes[i];
			bytes[i] = (byte)((i+5)^b);
		}
		string string_ = Encoding.ASCII.GetString(bytes);
		return string_;
	}

	/// <summary>
	/// This modifies the caller's array in place, so a second call on the same array undoes the
	/// first.
	/// </summary>
	public static string GetStringBytes(byte[] bytes){
		for (int i = 0;i < bytes.Length; i++){
			int b = bytes[i];
			bytes[i] = (byte)((i+5)^b);
		}
		string string_ = Encoding.ASCII.GetString(bytes);
		return string_;
	}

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

	/// <summary>
	/// A missing or empty key returns null, because no default key is given.
	/// </summary>
	public static List<T> GetTableList<T>(Dictionary<string , List<T>> dictionary_0, string string_0) where T : class {
		return GetTableList<T>(dictionary_0, string_0, null);
	}
	
	/// <summary>
	/// An empty or missing key falls back to the default key, which must exist or the indexer
	/// throws. With no default the result is null.
	/// </summary>
	public static List<T> GetTableList<T>(Dictionary<string , List<T>> dictionary_0, string string_0,string defualt) where T : class {
		List<T> listRet;
		if(string.IsNullOrEmpty(string_0) || !dictionary_0.TryGetValue(string_0,out listRet)){
			return (string.IsNullOrEmpty(defualt)) ? null : dictionary_0[defualt];
		}
		return listRet;
	}

	public static T GetTableRow<T>(Dictionary<string , T> dictionary_0, string string_0) where T : class{
		return GetTableRow<T>(dictionary_0, string_0, null);
	}

	public static T GetTableRow<T>(Dictionary<string , T> dictionary_0, string string_0,string defaut) where T : class{
		T ret = null;
		if(string.IsNullOrEmpty(string_0) || !dictionary_0.TryGetValue(string_0,out ret)){
			return (string.IsNullOrEmpty(defaut)) ? null : dictionary_0[defaut];
		}
		return ret;
	}
	/// <summary>
	/// 载入资源动态载入依赖资源信息
	/// </summary>
	/// <returns>The dynamic load path.</returns>
	/// <param name="path">Path.</param>
	public static Dictionary<string,List<string>> LoadDynamicLoadPath(string path){
		Dictionary<string,List<string>> regionDic = new Dictionary<string, List<string>>();
		TextAsset textAsset = Resources.Load("Data/"+path) as TextAsset;
		if(textAsset!=null){
			char[] array = new char[]{'\n'};
			// A file that ends with a newline gives no empty last line.
			string[] array3 = GetString(textAsset).TrimEnd().Split(array);
			int num = array3.Length;
			if(num==0){
				return regionDic;
			}
			string regionName = string.Empty;
			string assetName = string.Empty;
			int assetCount = 0;
			int i = 0;
			int j = 0;
			int curCount = 0;
			int k = 0;
			while(i < num){
				regionName = array3[i++].Trim();
				// A short file indexes past the end.
				assetCount = int.Parse(array3[i++]);
				j = 0;
				while(j < assetCount){
					assetName = array3[i++].Trim();
					curCount = int.Parse(array3[i++]);
					// Here j counts lines, not assets. An asset with 3 dependencies adds 2+3=5 to
					// j, so assetCount is the line count of the block.
					j+=2;
					k = 0;
					List<string> ABDepends = new List<string>();
					while(k < curCount){
						ABDepends.Add(array3[i++].Trim());
						k++;
						j++;
					}
					// Duplicate region and asset pairs throw in Add.
					regionDic.Add(regionName+assetName,ABDepends);
				}
			}
		}
		return regionDic;
	}

	/// <summary>
	/// The first line holds field names. Every later line must have exactly that many commas or it
	/// is logged and skipped.
	/// </summary>
	public static List<T> LoadImportData<T>(string path){
		object resource = Resources.Load("Data/"+path);
		if (resource == null) {
			return null;
		}
		List<T> list = new List<T>();
		char[] array = new char[]{'\n'};
		string[] array3;
		// These four tables are read as plain ASCII with no XOR step. All other tables go through
		// GetString.
		if(path == "LevelData" || path == "AnimalData" || path == "WeaponData" || path =="PackageData"){
			TextAsset asset = resource as TextAsset;
			string str = Encoding.ASCII.GetString(asset.bytes);
			array3 = str.Split(array);
		}else{
			array3 = GetString(resource).Split(array);
		}
		int num = array3.Length;
		if(num==0){
			return null;
		}
		
		char[] array2 = new char[]{','};
		string[] array4 = array3[0].Split(array2);
		int num2 = array4.Length;
		FieldInfo[] field = new FieldInfo[num2];
		int i = 0;
		while(i < num2){
			// A header name with no matching public field gives null, and that column is then
			// ignored.
			field[i] = typeof(T).GetField(array4[i].Trim());
			i++;
		}
		i = 1;
		while(i < num){
			char[] arrayRow = new char[]{','};
			string[] array6 = array3[i].Split(arrayRow);
			if(array6.Length!=num2){
				Debug.Log("1"+array6.Length+"   "+num2+"   "+i);
				Debug.LogError("erro!!!! get Value"+path);
			}else{
				// default(T) is null for reference types, so a new instance is made per row. A
				// value type T keeps its default and is never created.
				T t = default(T);
				if(t == null){
					t = Activator.CreateInstance<T>();
				}
				for (int j = 0; j < num2; j++){
					array6[j] = array6[j].Trim();
					object obj = null;
					// An empty cell leaves the field at its default value.
					if(!string.IsNullOrEmpty(array6[j]) && field[j]!=null){
						if(field[j].FieldType.IsEnum){
							try{
								obj = Enum.Parse(field[j].FieldType,array6[j]);
							}catch(Exception ){
								Debug.Log("Eroo!!!!!!!!!!"+path);
								Debug.Log(field[j].Name);
								Debug.LogError(array6[j]);
							}
						}else{
							try{
								obj = Convert.ChangeType(array6[j],field[j].FieldType);
							}catch(Exception ){
								Debug.Log("Eroo!!!!!!!!!!"+path);
								Debug.Log(field[j].Name);
								Debug.LogError(array6[j]);
							}
						}
						
						// If parsing failed, obj stays null and null is written, which throws for
						// value-type fields.
						field[j].SetValue(t,obj);
					}	
				}
				list.Add(t);
			}
			i++;
		}
		return list;
	}

	/// <summary>
	/// The header names are trimmed once. Parse errors are not caught here, so one bad cell throws
	/// out of the whole load.
	/// </summary>
	public static List<T> LoadImportData1<T>(string path){//去掉数据字符串的空格
		object resource = Resources.Load("Data/"+path);
		if (resource == null) {
			return null;
		}
		List<T> list = new List<T>();
		char[] array = new char[]{'\n'};
		string[] array3 = GetString(resource).Split(array);
		int num = array3.Length;
		if(num==0){
			return null;
		}
		
		char[] array2 = new char[]{','};
		string[] array4 = array3[0].Split(array2);
		int num2 = array4.Length;
		for (int k = 0; k < num2; k++){
			array4[k] = array4[k].Trim();
		}
		for (int i = 1; i < num; i++){
			char[] arrayRow = new char[]{','};
			string[] array6 = array3[i].Split(arrayRow);
            if (array6.Length != num2)
            { 
                Debug.LogError("erro!!!! get Value" + path); 
            }
            else
            {
              
                T t = default(T);
                if (t == null)
                {
                    t = Activator.CreateInstance<T>();
                }
                for (int j = 0; j < num2; j++)
                {
                    FieldInfo field = typeof(T).GetField(array4[j]);
                    object obj = null;
                    if (!string.IsNullOrEmpty(array6[j].Trim()) && field != null)
                    {
                        if (field.FieldType.IsEnum)
                        {
                            obj = Enum.Parse(field.FieldType, array6[j]);
                        }
                        else
                        {
                            obj = Convert.ChangeType(array6[j], field.FieldType);
                        }

                        field.SetValue(t, obj);
                    }
                }
                list.Add(t);
            }
		}
		return list;
	}

	public static List<T> LoadImportDataJson<T>(string path){
		return null;
	}

	public static List<T> LoadList<T>(string path){
		TextAsset textAsset = Resources.Load("Data/"+path) as TextAsset;
		if (textAsset == null) {
			return null;
		}
		char[] array = new char[]{'\n'};
		string[] array3 = GetString(textAsset).TrimEnd().Split(array);
		int num = array3.Length;
		List<T> list = new List<T>();
		for (int i = 0; i < num; i++){
			// Each line is trimmed, so a trailing '\r' does not reach Convert.ChangeType; a final
			// newline gives no empty last line.
			T item = (T)Convert.ChangeType(array3[i].Trim(),typeof(T));
			list.Add(item);
		}
		return list;
	}

	/// <summary>
	/// The second column decides the subclass: a value containing "AssetBundles" makes a
	/// BundleAsset, anything else a LocalAsset. Rows need at least 6 columns.
	/// </summary>
	public static List<AssetBase> LoadMainFileData(string path){
		object resource = Resources.Load("Data/"+path);
		if (resource == null) {
			return null;
		}
		List<AssetBase> list = new List<AssetBase>();
		char[] array = new char[]{'\n'};
		string str = Encoding.ASCII.GetString((resource as TextAsset).bytes);
		string[] array3 = str.Split(array);
		int num = array3.Length;
		if(num==0){
			return null;
		}
		
		char[] array2 = new char[]{','};
		int num2 = array3[0].Split(array2).Length;
		for (int i = 1; i < num; i++){
			char[] arrayRow = new char[]{','};
			string[] array6 = array3[i].Split(arrayRow);
			if(array6.Length==num2){
				AssetBase asset = null;
				if(array6[1].Contains("AssetBundles")){
					asset = Activator.CreateInstance(typeof(BundleAsset)) as AssetBase;
				}else{
					asset = Activator.CreateInstance(typeof(LocalAsset)) as AssetBase;
				}
				asset.AssetPath = array6[0].Trim();
				asset.Kind = (AssetsType)Enum.Parse(typeof(AssetsType), array6[1].Trim());
				asset.KeepLocalFile = bool.Parse(array6[2]);
				asset.FolderNumber = int.Parse(array6[3]);
				asset.Size = int.Parse(array6[4]);
				asset.Md5 = array6[5].Trim();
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
		Dictionary<string,List<string>> regionDic = new Dictionary<string, List<string>>();
		TextAsset textAsset = Resources.Load("Data/"+path) as TextAsset;
		list = null;
		if(textAsset!=null){
			char[] array = new char[]{'\n'};
			// A file that ends with a newline gives no empty last line.
			string[] array3 = GetString(textAsset).TrimEnd().Split(array);
			int num = array3.Length;
			if(num==0){
				return regionDic;
			}
			list = new List<RegionData>();
			string regionName = string.Empty;
			string tips = string.Empty;
			int assetCount = 0;
			int i = 0;
			int j = 0;
			while(i < num){
				regionName = array3[i++].Trim();
				tips = array3[i++];
				RegionData d = new RegionData();
				d.RegionName = regionName;
				d.Tips = tips;
				list.Add(d);
				assetCount = int.Parse(array3[i++]);
				List<string> list2 = new List<string>();
				for (j = 0; j < assetCount; j++){
					list2.Add(array3[i++].Trim());
				}
				// Duplicate region names throw in Add.
				regionDic.Add(regionName,list2);
			}
		}
		return regionDic;
	}

	public static Dictionary<string, T> LoadTable<T>(string filePath, string string_0) where T : class
	{
		return LoadTable<T>(LoadImportData<T>(filePath), string_0);
	}

	/// <summary>
	/// 载入语言类数据文件
	/// </summary>
	/// <param name="path">Path.</param>
	/// <param name="dic">Dic.</param>
	public static void LoadTable (string path,out Dictionary<string,string> dic){
		object resource = Resources.Load ("Data/" + path);
		dic = null;
		if (resource != null) {
			TextAsset textAsset = resource as TextAsset;
			char[] array = new char[]{'\n'};
			// A file that ends with a newline gives no empty last line.
			string[] array3 = GetString(textAsset).TrimEnd().Split(array);
			int num = array3.Length;
			if (num == 0) {
				return;
			}
			char[] array2 = new char[]{','};
			// Line 0 is the header: this split result is discarded and the data starts at line 1.
			array3[0].Split(array2);
			int i = 1;
			while (i < num) {
				if (dic == null)
					dic = new Dictionary<string,string>();
                char[] array5 = new char[] { ',' };
                string[] arrayRow = array3[i].Split(array5);

				// Each line needs at least one comma. Duplicate keys throw.
				dic.Add(arrayRow[0],arrayRow[1]);
				
				i++;
			}
		}
	}

	/// <summary>
	/// The key field must be a string or the cast throws. Empty keys are dropped and duplicate keys
	/// throw.
	/// </summary>
	public static Dictionary<string, T> LoadTable<T>(List<T> list_0, string string_0) where T : class
	{
		Dictionary<string, T> dictionary = new Dictionary<string, T>(list_0.Count);
		FieldInfo field = typeof(T).GetField(string_0);
		if (field != null)
		{
			for (int i = 0; i < list_0.Count; i++)
			{
				T t = list_0[i];
				string text = (string)field.GetValue(t);
				if (!string.IsNullOrEmpty(text))
				{
					dictionary.Add(text, t);
				}
			}
		}
		return dictionary;
	}

	public static Dictionary<string, T> LoadTable<T>(string filePath, string string_0, Func<T, string> func_0) where T : class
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
			T t = list[i];
			string text = func_0.Invoke(t);
			if (!string.IsNullOrEmpty(text))
			{
				dictionary.Add(text, t);
			}
		}
		return dictionary;
	}

	/// <summary>
	/// Rows that share a key are grouped in file order. Rows with empty keys are left out.
	/// </summary>
	public static Dictionary<string, List<T>> LoadTableList<T>(List<T> list_0, string string_0) where T : class
	{
		Dictionary<string, List<T>> dictionary = new Dictionary<string, List<T>>();
		FieldInfo field = typeof(T).GetField(string_0);
		if (field != null)
		{
			for (int i = 0; i < list_0.Count; i++)
			{
				T t = list_0[i];
				string text = (string)field.GetValue(t);
				if (!string.IsNullOrEmpty(text))
				{
					List<T> list = null;
					if (!dictionary.TryGetValue(text, out list))
					{
						list = new List<T>();
						dictionary.Add(text, list);
					}
					list.Add(t);
				}
			}
		}
		return dictionary;
	}

	public static Dictionary<string, List<T>> LoadTableList<T>(string filePath, string string_0) where T : class
	{
		return LoadTableList<T>(LoadImportData<T>(filePath), string_0);
	}

}
