/*
 * Tracks stipend slots for two kinds, affair and battle, from the StipendTech CSV table.
 * Init_LoadData maps each row's PBUF buff ID to its row ID. For rows whose ID ends in 1, it also
 * records a base ID at that row's type and 0-based image position. Init_StipendDic then fills 30
 * slots per type with those bases, or 0 where no row set one. UpdateStipendByBuffID writes a
 * buff's row ID, or its base when resetting, into its slot, and UpdateUsingStipendCount sums the
 * slots' last digits into the two public counts.
 */
using System.Collections.Generic;

    public class CSStipendInfo
    {
        public enum StipendType
        {
            AFFAIR = 0,
            BATTLE = 1,
            DEFAULT = 2
        }

        private static CSStipendInfo _instance = null;

        private long _accUsingAffairCount;
        private long _accUsingBattleCount;

        /// <summary>
        /// Init runs on first access because both arrays below start with null entries, and every
        /// other method indexes into them.
        /// </summary>
        public static CSStipendInfo Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CSStipendInfo();
                    _instance.Init();
                }

                return _instance;
            }
        }

        public long AccUsingAffairCount { get { return _accUsingAffairCount; } }
        public long AccUsingBattleCount { get { return _accUsingBattleCount; } }

        private readonly int MaxStipendCount = 30;

        private Dictionary<long, long> _dicStipendDataBuffID = new Dictionary<long, long>();
        /// <summary>
        /// Index 0 is affair and 1 is battle, as in StipendType; each maps a 0-based image position
        /// to a base stipend ID.
        /// </summary>
        private Dictionary<long, long>[] _arrDicStipendDataPos = new Dictionary<long, long>[2];
        private Dictionary<long, long>[] _arrDicStipendTech = new Dictionary<long, long>[2];

        public CSStipendInfo()
        {
        }

        public Dictionary<long, long> GetStipendTechDic(StipendType type)
        {
	        // Only AFFAIR or BATTLE work here; DEFAULT is 2, past the two-element array, so it
	        // throws IndexOutOfRangeException.
	        return _arrDicStipendTech[(int) type];
        }

        void Init()
        {
            int typeAffair = 0;
            int typeBattle = 1;
	        _arrDicStipendDataPos[typeAffair] = new Dictionary<long, long>();
            _arrDicStipendDataPos[typeBattle] = new Dictionary<long, long>();

            _arrDicStipendTech[typeAffair] = new Dictionary<long, long>();
            _arrDicStipendTech[typeBattle] = new Dictionary<long, long>();
        }

        public void Release()
        {
        }

        public long GetStipendDataBuffID(long bufID)
        {
	        if (_dicStipendDataBuffID.ContainsKey(bufID))
		        return _dicStipendDataBuffID[bufID];
	
	        return GlobalVar.NonSelectedValue;
        }


        void Add_StipendDataBuffID(long buffID, long stipendID)
        {
	        // The first row to name a buff ID keeps it, and later rows with the same buff are
	        // ignored.
	        if (!_dicStipendDataBuffID.ContainsKey(buffID))
		        _dicStipendDataBuffID.Add(buffID, stipendID);
        }

        void Add_StipendDataPos(int type, long index, long stipendID)
        {
	        if (_arrDicStipendDataPos[type].ContainsKey(index))
	        {
		        _arrDicStipendDataPos[type][index] = stipendID;
			return;
	        }

	        _arrDicStipendDataPos[type].Add(index, stipendID);
        }

        void Add_StipendTech(int type, long index)
        {
	        if (_arrDicStipendDataPos[type].ContainsKey(index))
	        {
		        // Dictionary.Add throws on a repeated index, which is why Init_StipendDic clears
		        // both dictionaries before refilling.
		        _arrDicStipendTech[type].Add(index, _arrDicStipendDataPos[type][index]);
			return;
	        }

	        _arrDicStipendTech[type].Add(index, 0);
        }

        void Update_StipendTech(int type, long index, long stipendID)
        {
	        if (_arrDicStipendTech[type].ContainsKey(index))
	        {
		        _arrDicStipendTech[type][index] = stipendID;
	        }
        }

        public void Init_LoadData()
        {
	        _dicStipendDataBuffID.Clear();

	        LanvoTra.CSVStream csv = CSVDataParser.Instance.GetCSVTable("StipendTech");
	        var list = csv.GetKeyList();
	        for (int i = 0, cnt = list.Count; i < cnt; ++i)
	        {
	            string key = list[i];
		        long uid = LanvoTra.CSVStream.GetInt(key);
		        long buffID = csv.GetIntData(key, "STPDT_PBUF");

		        Add_StipendDataBuffID(buffID, uid);

		        // Only rows ending in 1 set a slot's base, which is stored with that digit zeroed:
		        // row 1021 gives base 1020. CSV type and position are 1-based, so type 1 becomes
		        // index 0, affair.
		        if (uid % 10 == 1)
		        {
			        int type = (int) csv.GetIntData(key, "STPDT_TYPE") - 1;
			        long pos = csv.GetIntData(key, "STPDT_IMAGE_POS") - 1;

			        Add_StipendDataPos(type, pos, uid - 1);
		        }
	        }
	        list = null;
	        csv = null;
        }

        public void Init_StipendDic()
        {
	        int typeAffair = 0;
	        int typeBattle = 1;

	        // Call after Init_LoadData so the slots pick up the loaded bases.
	        _arrDicStipendTech[typeAffair].Clear();
	        _arrDicStipendTech[typeBattle].Clear();

	        for (long i = 0; i < MaxStipendCount; ++i)
	        {
		        Add_StipendTech(typeAffair, i);
		        Add_StipendTech(typeBattle, i);
	        }
        }

        public void UpdateUsingStipendCount()
        {
	        for (int t = 0, tCnt = (int) StipendType.DEFAULT; t < tCnt; ++t)
	        {
		        long count = 0;
		
		        foreach (long v in _arrDicStipendTech[t].Values)
		        {
			        // Each slot adds its ID's last digit: a slot at 1023 adds 3, while a base 1020
			        // or an empty 0 adds nothing.
			        count += v % 10;
		        }
		
		        // 0 == affair
		        // 1 == battle
		        if (t == 0)
			        _accUsingAffairCount = count;
		        else
			        _accUsingBattleCount = count;
	        }
        }

        public void UpdateStipendByBuffID(long buffID, bool isReset)
        {
	        // If the buff was never loaded, this is NonSelectedValue (-1), and both CSV reads are
	        // made for that ID.
	        long stipendID = GetStipendDataBuffID(buffID);
	        int type = (int) CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_TYPE", stipendID) - 1;
	        long index = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_IMAGE_POS", stipendID) - 1;

	        if (isReset)
		        stipendID = stipendID - stipendID % 10;

	        Update_StipendTech(type, index, stipendID);
        }

}
