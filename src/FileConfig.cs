/*
 * Keeps the program settings as XML-serializable properties with defaults and shares one object
 * through Instance. Instance is null until Load runs, so Load must come before any setting is
 * read; MainFile calls it when its form loads.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace com.soltalin.medical.jalvelor
{
    /// <summary>
    /// 程序配置，读取程序目录下的FileConfig.xml，文件不存在时使用默认值
    /// </summary>
    public class FileConfig
    {
        /// <summary>
        /// Only Load sets it, replacing the object on each call.
        /// </summary>
        public static FileConfig Instance { get; private set; }

        /// <summary>
        /// 播放速度（帧/秒）
        /// </summary>
        public int Fps { get; set; } = 10;
        /// <summary>
        /// 图像上是否显示患者信息
        /// </summary>
        public bool IsNeedInfo { get; set; } = true;
        /// <summary>
        /// 本机AE
        /// </summary>
        public string AE { get; set; } = "JALVELOR";
        /// <summary>
        /// PACS地址
        /// </summary>
        public string PacsHost { get; set; } = "127.0.0.1";
        /// <summary>
        /// PACS端口
        /// </summary>
        public int PacsPort { get; set; } = 11112;
        /// <summary>
        /// PACS的AE
        /// </summary>
        public string PacsAE { get; set; } = "PACS";
        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        public string ConnStr { get; set; }

        public static void Load()
        {
            // BaseDirectory is the program's folder, not the working directory.
            string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FileConfig.xml");
            if (File.Exists(fileName))
            {
                using (FileStream fs = File.OpenRead(fileName))
                {
                    // XmlSerializer starts from a new FileConfig and sets only the elements
                    // present, so an element left out keeps its default; a malformed file makes
                    // Load throw.
                    Instance = (FileConfig)new XmlSerializer(typeof(FileConfig)).Deserialize(fs);
                }
            }
            else
            {
                Instance = new FileConfig();
            }
        }
    }
}
