using Newtonsoft.Json;
using UnityEngine;

namespace proBrain2048
{
    /// <summary>
    /// The red-packet data; a first run starts the gift countdown at 150 with red packets on.
    /// </summary>
    public class HB_JsonData
    {
        public int getGodLv = 150;
        public int vedioCount;
        public float TotleRedMoney;
        public double AccumulativeRedMoney;
        public bool isOpenRedPacket = true;
    }

    /// <summary>
    /// Keeps HB_JsonData as JSON in PlayerPrefs: read when the manager is made, written by SaveByJson.
    /// </summary>
    public class HB_DataManager
    {
        const string KEY = "HB_JsonData";

        public HB_JsonData data;

        public HB_DataManager()
        {
            __ReadByJson();
        }

        public void SaveByJson()
        {
            __SaveByJson();
        }

        void __ReadByJson()
        {
            string json = PlayerPrefs.GetString(KEY);
            data = string.IsNullOrEmpty(json) ? new HB_JsonData() : JsonConvert.DeserializeObject<HB_JsonData>(json);
        }

        void __SaveByJson()
        {
            PlayerPrefs.SetString(KEY, JsonConvert.SerializeObject(data));
        }
    }
}
