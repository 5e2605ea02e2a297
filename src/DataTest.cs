/*
 * Test behaviour that loads the "datatest" table into DataNode rows at startup and logs each row.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataTest : MonoBehaviour
{

    // Use this for initialization
    void Start() {
        List <DataNode> datalist = DataReader.LoadImportData<DataNode>("datatest");
        for(int i =0;i<datalist.Count;i++){
        	Debug.Log(datalist[i].ToString());
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Row type for LoadImportData: table headers must match these public field names, after
    /// trimming, for the columns to be filled.
    /// </summary>
    public class DataNode
    {
        public string mName;
        public int mCount;
        public float mWidth;
        public float mHeight;

        public override string ToString()
        {
            return "mName="+mName +" mCount=" + mCount + " mWidth=" + mWidth + " mHeight=" + mHeight;
        }
    }
}
