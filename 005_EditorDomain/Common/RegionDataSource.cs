using System.Collections.Generic;
using System.Linq;

namespace Editor.Domain.Common
{
    /// <summary>
    /// 大区: the areas the region editors group the provinces under. An area's code is below zero,
    /// apart from the platform's region codes (and from the nationwide root, -99).
    /// </summary>
    public static class RegionDataSource
    {
        /// <summary> Each area and the names of its provinces. </summary>
        public static readonly Dictionary<string, List<string>> AreaProvinceDic = new Dictionary<string, List<string>>
        {
            { "华北", new List<string> { "北京", "天津", "河北", "山西", "内蒙古" } },
            { "东北", new List<string> { "辽宁", "吉林", "黑龙江" } },
            { "华东", new List<string> { "上海", "江苏", "浙江", "安徽", "福建", "江西", "山东" } },
            { "华中", new List<string> { "河南", "湖北", "湖南" } },
            { "华南", new List<string> { "广东", "广西", "海南" } },
            { "西南", new List<string> { "重庆", "四川", "贵州", "云南", "西藏" } },
            { "西北", new List<string> { "陕西", "甘肃", "青海", "宁夏", "新疆" } },
            { "其他", new List<string> { "香港", "澳门", "台湾", "国外" } }
        };

        public static readonly List<RegionItem> AreaList = AreaProvinceDic.Keys
            .Select((aName, i) => new RegionItem { areaname = aName, areacode = -(i + 1), arealevel = 0 }).ToList();
    }
}
