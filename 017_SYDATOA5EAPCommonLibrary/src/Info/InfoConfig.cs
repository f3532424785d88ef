using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.IO;

namespace SYDATO.A5.EAP.CommonLibrary.Info
{
	/// <summary>
	/// 信息卡可配置信息库
	/// </summary>
	[Serializable]
	public class InfoConfig
	{
		/// <summary>
		/// 当前信息系列的程序集全名
		/// </summary>
		[XmlAttribute]
		public string Assembly { get; set; }
		/// <summary>
		/// 当前规则
		/// </summary>
		[XmlArray("Rules"), XmlArrayItem("Rule")]
		public List<DerivativeRule> DerivativeRules { get; set; }

		/// <summary>
		/// 映射配置集合
		/// </summary>
		[XmlArray("Configs"), XmlArrayItem("InfoConfig")]
		public List<InfoConfigItem> MappingConfigs { get; set; }

		/// <summary>
		/// 加载配置文件
		/// </summary>
		/// <returns></returns>
		public static InfoConfig Load()
		{
			// Both Load and Save use the same file under ConfigDirectory\Config, so a renamed path
			// must be changed in both places.
			using (FileStream ifstream = new FileStream(Path.Combine(EAPEntry.Instance.EAPApplication.ConfigDirectory, "Config", "InfoConfig.xml"), FileMode.Open))
			{
				XmlSerializer xmlReader = new XmlSerializer(typeof(InfoConfig));
				return xmlReader.Deserialize(ifstream) as InfoConfig;
			}
		}
		/// <summary>
		/// 保存配置文件
		/// </summary>
		/// <param name="manager"></param>
		/// <returns></returns>
		public static bool Save(InfoConfig manager)
		{
			// Any failure while creating the file or serializing is reported as false instead of
			// thrown. FileMode.Create empties an existing file first.
			try
			{
				using (FileStream ofstream = new FileStream(Path.Combine(EAPEntry.Instance.EAPApplication.ConfigDirectory, "Config", "InfoConfig.xml"), FileMode.Create))
				{
					XmlSerializer xmlWriter = new XmlSerializer(typeof(InfoConfig));
					xmlWriter.Serialize(ofstream, manager);
				}

				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// 获取默认信息卡配置项
		/// </summary>
		[XmlIgnore]
		public InfoConfigItem DefaultConfig
		{
			// Resolves the default once and caches it in mConfig. MappingConfigs must hold at
			// least one item. The first item is used when no item's Name equals DefaultConfigName.
			get
			{
				if (mConfig == null)
				{
					//set default one
					mConfig = MappingConfigs[0];
					//if has found
					var tempMappingItems = from item in MappingConfigs where item.Name.Equals(DefaultConfigName) select item;
					mConfig = tempMappingItems.FirstOrDefault() ?? mConfig;
				}
				return mConfig;
			}
			// Keeps DefaultConfigName in step with the cached item, so a later Save writes the
			// chosen default. Assigning null throws when reading Name.
			set { mConfig = value; DefaultConfigName = value.Name; }
		}
		[XmlAttribute]
		public string DefaultConfigName { get; set; }

		/// <summary>
		/// The cached item is never serialized, so only DefaultConfigName stores the choice in the
		/// file.
		/// </summary>
		[XmlIgnore]
		private InfoConfigItem mConfig = null;
	}

	/// <summary>
	/// 属性配置项，描述信息卡属性与系统属性映射关系
	/// </summary>
	[Serializable]
	public class PropertyConfig
	{
		/// <summary>
		/// 属性在信息卡界面中的表述
		/// </summary>
		[XmlAttribute("FileProp")]
		public string FileProperty { get; set; }
		/// <summary>
		/// 该属性映射的系统属性名称
		/// </summary>
		[XmlAttribute("MappingProp")]
		public string MappingPropperty { get; set; }
		/// <summary>
		/// 该属性对应的动态属性名称
		/// </summary>
		[XmlAttribute("DerivativeProp")]
		public string DerivativeProperty { get; set; }
	}
	/// <summary>
	/// 动态属性计算规则
	/// </summary>
	[Serializable]
	public class DerivativeRule
	{
		/// <summary>
		/// 标准物料引用名
		/// </summary>
		[XmlAttribute]
		public string Property { get; set; }
		/// <summary>
		/// 不符合任何规则时赋予的默认值
		/// </summary>
		[XmlAttribute]
		public string DefaultValue { get; set; }
		/// <summary>
		/// 计算表达式集合
		/// </summary>
		[XmlArray("Expressions"), XmlArrayItem("Expression")]
		public List<RuleExpression> Expressions { get; set; }
	}
	/// <summary>
	/// 动态属性计算规则的子项
	/// </summary>
	[Serializable]
	public class RuleExpression
	{
		/// <summary>
		/// 需要被计算的属性
		/// </summary>
		[XmlAttribute]
		public string Property { get; set; }
		/// <summary>
		/// 表达式
		/// </summary>
		[XmlAttribute]
		public string Expression { get; set; }
		/// <summary>
		/// 表达式的计算数值 用分号分隔
		/// </summary>
		[XmlAttribute]
		public string Value { get; set; }
		/// <summary>
		/// 逻辑运算符
		/// </summary>
		[XmlIgnore]
		public string Logic { get; set; }

		public static string TranslateExpression(string value, string op)
		{
			if (op == "包含" )
			{
				string reValue = String.Format("^{0}\\w", value);
			}
			return "";
		}
	}
}
