/*
 * Holds the player's saved state that client and server share, and tracks which parts have
 * changed. Each value lives in a public field with a short JsonName key for serialization, and a
 * JsonIgnore'd property of the same name wraps it for game code. A property setter returns early
 * when the value is unchanged; otherwise it stores the value and passes that field's DirtyFlag bit
 * to SetFlag, inherited from BaseServerData. Writing a field directly, as the serializer does,
 * raises no flag, so only changes made through the properties are recorded.
 */
using JsonFx.Json;
using System;
using System.ComponentModel;

namespace OBRERIX.CW.SharedLibrary
{
    /// <summary>
    /// 客戶端與伺服器共用協議區
    /// 序列化用
    /// </summary>
    public class PlayerData : BaseServerData
    {
        /// <summary>
        /// Each tracked property has its own bit, so several changes combine by OR: a change to
        /// Money and then to TowerLv gives 2 | 512 = 514.
        /// </summary>
        [Flags]
        public enum DirtyFlag
        {
            /// <summary>
            /// Zero means no property has changed.
            /// </summary>
            None = 0,
            UseCharacterId = 1 << 0,
            Money = 1 << 1,
            TotalMoney = 1 << 2,
            IceCicada = 1 << 3,
            IllustrationsType = 1 << 4,
            UISkillType = 1 << 5,
            UIWeaponType = 1 << 6,
            NewIllustrations = 1 << 7,
            MaxCombo = 1 << 8,
            TowerLv = 1 << 9,
            OpenZoneId = 1 << 10,
            MapBuildingID = 1 << 11,
            TowerStatus = 1 << 12,
            NothingnessStatus = 1 << 13,
            Shuttle = 1 << 14,
            StagePassCount = 1 << 15,
            GetCharTip = 1 << 16,
            /// <summary>
            /// Newbie takes bit 17, the highest. A new property needs the next bit, 1 &lt;&lt; 18,
            /// and All must be widened to include it.
            /// </summary>
            Newbie = 1 << 17,

            /// <summary>
            /// Sets every bit from 0 through 17: (1 &lt;&lt; 18) - 1 = 262143, which covers exactly
            /// the eighteen flags above.
            /// </summary>
            All = (1 << 18) - 1
        }

        /// <summary>
        /// 使用的角色
        /// </summary>
        [DefaultValue(1)]
        [JsonName("ba")]
        public int _useCharacterId = 1;
        /// <summary>
        /// JsonIgnore keeps this wrapper out of the JSON, so the value is written only once, under
        /// the field's key "ba".
        /// </summary>
        [JsonIgnore]
        public int UseCharacterId
        {
            get { return _useCharacterId; }
            // Assigning the current value returns before SetFlag. For example, setting 1 when the
            // value is already 1 leaves the dirty bits alone, while setting 2 sets bit 0 (value
            // 1).
            set { if (_useCharacterId == value) return; _useCharacterId = value; SetFlag((int)DirtyFlag.UseCharacterId); }
        }
        
        /// <summary>
        /// 金幣
        /// </summary>
        [DefaultValue(0)]
        [JsonName("bb")]
        public int _money;
        [JsonIgnore]
        public int Money
        {
            get { return _money; }
            // Checking for equality first keeps repeated writes of an unchanged amount from
            // marking Money dirty; a change from 100 to 150 sets bit 1 (value 2).
            set { if (_money == value) return; _money = value; SetFlag((int)DirtyFlag.Money); }
        }

        /// <summary>
        /// 總金幣獲得量
        /// </summary>
        [DefaultValue(0)]
        [JsonName("bc")]
        public int _totalMoney;
        [JsonIgnore]
        public int TotalMoney
        {
            get { return _totalMoney; }
            set { if (_totalMoney == value) return; _totalMoney = value; SetFlag((int)DirtyFlag.TotalMoney); }
        }

        /// <summary>
        /// 冰蟬數
        /// </summary>
        [DefaultValue(0)]
        [JsonName("bd")]
        public int _iceCicada;
        [JsonIgnore]
        public int IceCicada
        {
            get { return _iceCicada; }
            set { if (_iceCicada == value) return; _iceCicada = value; SetFlag((int)DirtyFlag.IceCicada); }
        }

        /// <summary>
        /// 目前顯示插畫
        /// </summary>
        [DefaultValue(0)]
        [JsonName("be")]
        public int _illustrationsType;
        [JsonIgnore]
        public int IllustrationsType
        {
            get { return _illustrationsType; }
            set { if (_illustrationsType == value) return; _illustrationsType = value; SetFlag((int)DirtyFlag.IllustrationsType); }
        }

        /// <summary>
        /// 目前顯示技能UI
        /// </summary>
        [DefaultValue(0)]
        [JsonName("bf")]
        public int _uiSkillType;
        [JsonIgnore]
        public int UISkillType
        {
            get { return _uiSkillType; }
            set { if (_uiSkillType == value) return; _uiSkillType = value; SetFlag((int)DirtyFlag.UISkillType); }
        }

        /// <summary>
        /// 目前顯示武器UI
        /// </summary>
        [DefaultValue(0)]
        [JsonName("bg")]
        public int _uiWeaponType;
        [JsonIgnore]
        public int UIWeaponType
        {
            get { return _uiWeaponType; }
            set { if (_uiWeaponType == value) return; _uiWeaponType = value; SetFlag((int)DirtyFlag.UIWeaponType); }
        }

        /// <summary>
        /// 新解鎖數量
        /// </summary>
        [DefaultValue(0)]
        [JsonName("bh")]
        public int _newIllustrations;
        [JsonIgnore]
        public int NewIllustrations
        {
            get { return _newIllustrations; }
            set { if (_newIllustrations == value) return; _newIllustrations = value; SetFlag((int)DirtyFlag.NewIllustrations); }
        }

        /// <summary>
        /// 最大連擊數
        /// </summary>
        [DefaultValue(0)]
        [JsonName("bi")]
        public int _maxCombo;
        [JsonIgnore]
        public int MaxCombo
        {
            get { return _maxCombo; }
            // A lower combo is stored and flagged the same way as a higher one, because the setter
            // checks only for equality, not for a new maximum.
            set { if (_maxCombo == value) return; _maxCombo = value; SetFlag((int)DirtyFlag.MaxCombo); }
        }

        /// <summary>
        /// 塔等級
        /// </summary>
		[DefaultValue(0)]
		[JsonName("bj")]
		public int _towerLv;
		[JsonIgnore]
		public int TowerLv
		{
			get { return _towerLv; }
			set { if (_towerLv == value) return; _towerLv = value; SetFlag((int)DirtyFlag.TowerLv); }
		}
		
		/// <summary>
        /// 開啟的ZoneId
        /// </summary>
        [DefaultValue(0)]
        [JsonName("bk")]
        public int _openZoneId;
        [JsonIgnore]
        public int OpenZoneId
        {
            get { return _openZoneId; }
            set { if (_openZoneId == value) return; _openZoneId = value; SetFlag((int)DirtyFlag.OpenZoneId); }
        }

        /// <summary>
        /// 最近建造的建築
        /// </summary>
        [DefaultValue(0)]
        [JsonName("bl")]
        public int _mapBuildingID;
        [JsonIgnore]
        public int MapBuildingID
        {
            get { return _mapBuildingID; }
            set { if (_mapBuildingID == value) return; _mapBuildingID = value; SetFlag((int)DirtyFlag.MapBuildingID); }
        }

        /// <summary>
        /// 塔升級狀態:0 = 無狀態,1 = C5 已升級
        /// </summary>
        [DefaultValue(0)]
        [JsonName("bm")]
        public int _towerStatus;
        [JsonIgnore]
        public int TowerStatus
        {
            get { return _towerStatus; }
            set { if (_towerStatus == value) return; _towerStatus = value; SetFlag((int)DirtyFlag.TowerStatus); }
        }

        /// <summary>
        /// 靜之無界狀態:0 = 未開啟,1 = 開啟中,2 = 結算中
        /// </summary>
        [DefaultValue(0)]
        [JsonName("bn")]
        public int _nothingnessStatus;
        [JsonIgnore]
        public int NothingnessStatus
        {
            get { return _nothingnessStatus; }
            // The setter does not check the value against the listed states; any int is stored and
            // flagged.
            set { if (_nothingnessStatus == value) return; _nothingnessStatus = value; SetFlag((int)DirtyFlag.NothingnessStatus); }
        }

        /// <summary>
        /// 火箭
        /// </summary>
        [DefaultValue(0)]
        [JsonName("bo")]
        public int _shuttle;
        [JsonIgnore]
        public int Shuttle
        {
            get { return _shuttle; }
            set { if (_shuttle == value) return; _shuttle = value; SetFlag((int)DirtyFlag.Shuttle); }
        }  
        
		[DefaultValue(0)]
		[JsonName("bp")]
		public int _stagePassCount;
		[JsonIgnore]
		public int StagePassCount
		{
			get { return _stagePassCount; }
			set { if (_stagePassCount == value) return; _stagePassCount = value; SetFlag((int)DirtyFlag.StagePassCount); }
		}  

		/// <summary>
		/// Unlike the int fields, this has no initializer, so a new PlayerData holds null here.
		/// </summary>
		[DefaultValue(null)]
		[JsonName("bq")]
		public string _getCharTip;
		[JsonIgnore]
		public string GetCharTip
		{
			get { return _getCharTip; }
			// String == compares content, so assigning an equal string, or assigning null when the
			// value is already null, raises no GetCharTip flag.
			set { if (_getCharTip == value) return; _getCharTip = value; SetFlag((int)DirtyFlag.GetCharTip); }
		}

		[DefaultValue(null)]
		[JsonName("br")]
		public string _newbie;
		[JsonIgnore]
		public string Newbie
		{
			get { return _newbie; }
			set { if (_newbie == value) return; _newbie = value; SetFlag((int)DirtyFlag.Newbie); }
		}

    }
}
