/*
 * Describes one stage's progress for serialization: its id and type, a percentage, per-monster
 * checkpoints held in Schedule entries, boss and pass state, and up to three treasure-box rewards,
 * each paired with an amount. Every field has a short JsonName key and a DefaultValue equal to its
 * type's default.
 */
using JsonFx.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace OBRERIX.CW.SharedLibrary
{
    /// <summary>
    /// 關卡進度
    /// </summary>
    public class StageSchedule
    {
        /// <summary>
        /// Stage表ID
        /// </summary>
        [DefaultValue(0)]
        [JsonName("a")]
        public int StageId;
        
        [DefaultValue(0)]
        [JsonName("aa")]
        public int StageType;

        /// <summary>
        /// 進度%數
        /// </summary>
        [DefaultValue(0f)]
        [JsonName("b")]
        public float Schedule;

        /// <summary>
        /// 怪物座標清單
        /// </summary>
        [DefaultValue(null)]
        [JsonName("c")]
        public List<Schedule> ScheduleList;

        [DefaultValue(false)]
        [JsonName("d")]
        public bool Boss;

        [DefaultValue(false)]
        [JsonName("e")]
        public bool Pass;
        
        /// <summary>
        /// BossID defaults to 0 whatever the Boss flag holds.
        /// </summary>
        [DefaultValue(0)]
        [JsonName("ea")]
        public int BossID;

        /// <summary>
        /// Each treasure box id pairs with the amount field that follows it ("f"/"fa", "g"/"ga",
        /// "h"/"ha"); both default to zero.
        /// </summary>
        [DefaultValue(0)]
        [JsonName("f")]
        public int TreasureBoxId1;
        
        [DefaultValue(0)]
        [JsonName("fa")]
        public int Amount1;

        [DefaultValue(0)]
        [JsonName("g")]
        public int TreasureBoxId2;
        
        [DefaultValue(0)]
        [JsonName("ga")]
        public int Amount2;

        [DefaultValue(0)]
        [JsonName("h")]
        public int TreasureBoxId3;
        
        [DefaultValue(0)]
        [JsonName("ha")]
        public int Amount3;
    }

    /// <summary>
    /// 進度檢查點
    /// </summary>
    public class Schedule
    {
        /// <summary>
        /// 怪物索引值
        /// </summary>
        [DefaultValue(0)]
        [JsonName("a")]
        public int Index;

        /// <summary>
        /// 檢查點TRUE
        /// </summary>
        [DefaultValue(false)]
        [JsonName("b")]
        public bool CheckPoint;
    }
}
