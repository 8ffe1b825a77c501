/*
 * Holds user settings with their defaults and stores them as JSON in Settings.dat, a path relative
 * to the working directory. LoadORCreate returns the file's contents when they parse to a non-null
 * object; otherwise it writes a fresh default instance over the file and returns it.
 */
using System;
using System.IO;
using Newtonsoft.Json;


namespace Shooting
{
    [Serializable]
    //设置类
    public class Settings
    {
        [NonSerialized]
        public static readonly string FileName = "Settings.dat";

        public Language Lang;//游戏语言
        public int BGMVolume = 100;//BGM的大小
        public int SEVolume = 20;//SE的大小
        public int ItemTrans = 255; //Item透明度
        public bool BgmSync = true; //BGM倍速同步

        public MapJoyStick JosStickMap = new MapJoyStick();
        public MapKey KeyMap = new MapKey();

        public void Save()
        {
            File.WriteAllText(FileName, JsonConvert.SerializeObject(this));
        }

        public static Settings LoadORCreate()
        {
            if (File.Exists(FileName))
            {
                try
                {
                    // Json.NET fills only the fields present in the file, so fields missing from
                    // an older file keep their initializer defaults.
                    Settings _Settings = JsonConvert.DeserializeObject<Settings>(File.ReadAllText(FileName));

                    if (_Settings != null)
                        return _Settings;
                }
                catch
                {
                    MessageBox.Show("fail to load Settings.dat");
                }
            }

            //创建文件
            Settings NewSetting = new Settings();
            NewSetting.Save();
            return NewSetting;
        }


    }
}
