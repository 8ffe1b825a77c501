/*
 * Builds one name-to-sprite dictionary when the first instance wakes, and keeps that instance
 * across scene loads as the static Instance. Sprites come from fixed Resources folders, then the
 * Resources Image folder, then PNG and BMP files under a UserImage folder on disk. A sheet with a
 * matching text asset or .txt file is cut into named sub-sprites by its tab-separated lines;
 * otherwise the whole image is stored under its own name. A name already in the dictionary is
 * never replaced, so earlier sources win. Callers look sprites up through GetSprite.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using UnityEngine;


namespace Shooting
{
    public class SpriteManager : MonoBehaviour
    {
        /// <summary>
        /// Set by the first Awake; later copies destroy their own GameObject, so Instance keeps
        /// pointing at the one loaded dictionary.
        /// </summary>
        public static SpriteManager Instance = null;
        /// <summary>
        /// Keys are sprite names; each name maps to the first sprite loaded under it.
        /// </summary>
        public Dictionary<string, Sprite> SpriteDic = new Dictionary<string, Sprite>();

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
                // Order matters: Unity folders first, then Image, then UserImage, because a
                // duplicate name keeps the first entry.
                LoadTextureUnity();
                LoadTextureCustom();
                LoadFolderTexture("UserImage");
            }
            else if (Instance != this)
            {
                Destroy(gameObject);
            }


        }


        void LoadTextureUnity()
        {
            LoadUnityImage("ImageUnity/MyPlane");
            LoadUnityImage("ImageUnity/Bullet");
            LoadUnityImage("ImageUnity/Face");
            LoadUnityImage("ImageUnity/Font");

        }

        /// <summary>
        /// Adds every sprite under a Resources path by its asset name; a name already present is
        /// skipped and passed to MessageBox.Show instead.
        /// </summary>
        private void LoadUnityImage(string path)
        {
            List<Sprite> SpriteList = new List<Sprite>();
            SpriteList.AddRange(Resources.LoadAll<Sprite>(path));

            SpriteList.ForEach(sp => {
                if (!SpriteDic.ContainsKey(sp.name))
                {
                    SpriteDic.Add(sp.name, sp);
                }
                else
                {
                    MessageBox.Show("加载重复项", sp.name);
                }
            });

        }

        /// <summary>
        /// Loads the Resources Image folder. A sprite with a same-named text asset is sliced into
        /// sub-sprites by that text and the sheet itself is not stored; a sprite without one is
        /// stored whole.
        /// </summary>
        private void LoadTextureCustom()
        {
            string path = "Image";

            //加载Sprite
            List<Sprite> SpriteList = new List<Sprite>();
            SpriteList.AddRange(Resources.LoadAll<Sprite>(path));


            //加载TXT
            List<TextAsset> TXTList = new List<TextAsset>();
            TXTList.AddRange(Resources.LoadAll<TextAsset>(path));


            foreach (Sprite sp in SpriteList)
            {
                //在txt中找到对应图片
                TextAsset t = TXTList.Find(x => x.name == sp.name);

                //找到字典
                if (t != null)
                {
                    char[] c = { '\t' };
                    // Normalizing CRLF to LF lets one Split handle text saved with either line
                    // ending.
                    string r = t.text.Replace("\r\n", "\n");

                    string[] s = r.Split('\n');
                    foreach (string _s in s)
                    {
                        string[] sItem = _s.Split(c);
                        // Each line holds name, x, y, w, h, offx and offy separated by tabs;
                        // shorter lines, such as a trailing blank one, are skipped and extra
                        // fields are ignored. A non-integer number field makes Convert.ToInt32
                        // throw FormatException, which ends loading inside Awake.
                        if (sItem.Length < 7) continue;

                        int x = System.Convert.ToInt32(sItem[1]);
                        int y = System.Convert.ToInt32(sItem[2]);
                        int w = System.Convert.ToInt32(sItem[3]);
                        int h = System.Convert.ToInt32(sItem[4]);
                        int offx = System.Convert.ToInt32(sItem[5]);
                        int offy = System.Convert.ToInt32(sItem[6]);


                        // The text measures y from the top but Unity rects from the bottom, so on
                        // a 256-high sheet with y 10 and h 16 the rect starts at 256 - 10 - 16 =
                        // 230. The pivot is the centre shifted by the offset as a fraction of
                        // size: offx 8 on w 32 gives 0.5 + 0.25 = 0.75, and offy 4 on h 16 gives
                        // 0.5 - 0.25 = 0.25.
                        Sprite item = Sprite.Create(sp.texture, new Rect(x, sp.texture.height - y - h, w, h), new Vector2(0.50f + ((float)offx) / w, 0.50f - ((float)offy) / h));
                        item.name = sItem[0];
                        if (!SpriteDic.ContainsKey(item.name))
                        {
                            SpriteDic.Add(item.name, item);
                        }
                        else
                        {
                            MessageBox.Show("加载重复项", "Duplicated texture loaded." + item.name);
                        }
                    }
                }
                else
                {
                    if (!SpriteDic.ContainsKey(sp.name))
                    {
                        SpriteDic.Add(sp.name, sp);
                    }
                    else
                    {
                        MessageBox.Show("加载重复项", "Duplicated texture loaded." + sp.name);
                    }
                }

            }


        }
        /// <summary>
        /// 加载文件夹中的文件，包括子文件夹
        /// </summary>
        /// <param name="Path">文件夹路径</param>
        void LoadFolderTexture(string Path)
        {
            // Directory.GetFiles throws DirectoryNotFoundException when the folder does not exist,
            // so UserImage must be present relative to the working directory. A folder's PNGs load
            // before its BMPs, and its subfolders load after both.
            string[] files = Directory.GetFiles(Path, "*.png");
            foreach (string f in files)
            {
                FileInfo fInfo = new FileInfo(f);
                TextureObjectLoader(fInfo.FullName);//读取图片
            }

            files = Directory.GetFiles(Path, "*.bmp");
            foreach (string f in files)
            {
                FileInfo fInfo = new FileInfo(f);
                TextureObjectLoader(fInfo.FullName);//读取图片
            }


            string[] folder = Directory.GetDirectories(Path);
            foreach (string d in folder)
            {
                LoadFolderTexture(d); //递归调用
            }

        }

        /// <summary>
        /// Turns one image file into a texture, then either slices it by a sibling .txt file or
        /// stores it whole under the file name without extension.
        /// </summary>
        void TextureObjectLoader(string imageFileName)
        {
            if (!File.Exists(imageFileName))
                return;

            //获取图片大小
            Bitmap bmp = (Bitmap)Image.FromFile(imageFileName);
            // The Bitmap is opened only to read width and height and is disposed right away,
            // releasing its hold on the file.
            Rectangle rect = new Rectangle(0, 0, bmp.Width, bmp.Height);
            bmp.Dispose();


            //读取到二进制数据
            //修改这里为不锁定图片读取才能在ps里修改后直接读取
            FileStream fileStream = new FileStream(imageFileName, FileMode.Open, FileAccess.Read);//读取模式
            fileStream.Seek(0, SeekOrigin.Begin);
            byte[] bytes = new byte[fileStream.Length];
            fileStream.Read(bytes, 0, (int)fileStream.Length);
            fileStream.Close();
            fileStream.Dispose();
            fileStream = null;

            //创建贴图
            Texture2D texture2D = new Texture2D(rect.Width, rect.Height);
            //保存读取的照片资源到贴图
            texture2D.LoadImage(bytes);


            // SpMain takes the texture's size after LoadImage, which resizes the texture to the
            // decoded image, and uses a centred pivot.
            Sprite SpMain = Sprite.Create(texture2D, new Rect(0, 0, texture2D.width, texture2D.height), new Vector2(0.5f, 0.5f));
            FileInfo FInfo = new FileInfo(imageFileName);

            //检查是否存在与文件名对应的txt文档根据该文档对图片纹理整理成序列帧
            string path = FInfo.FullName.Replace(FInfo.Extension, ".txt");
            // The .txt is read as UTF-8 lines with the same tab layout, y flip and pivot rule as
            // the Image folder slicing; only the slices are stored, never the whole sheet.
            if (File.Exists(path))
            {
                char[] c = { '\t' };
                string[] lineData = File.ReadAllLines(path, System.Text.Encoding.UTF8);

                foreach (string _s in lineData)
                {
                    string[] s = _s.Split(c);
                    if (s.Length < 7) continue;


                    int x = System.Convert.ToInt32(s[1]);
                    int y = System.Convert.ToInt32(s[2]);
                    int w = System.Convert.ToInt32(s[3]);
                    int h = System.Convert.ToInt32(s[4]);
                    int offx = System.Convert.ToInt32(s[5]);
                    int offy = System.Convert.ToInt32(s[6]);


                    Sprite item = Sprite.Create(SpMain.texture, new Rect(x, SpMain.texture.height - y - h, w, h), new Vector2(0.50f + ((float)offx) / w, 0.50f - ((float)offy) / h));
                    item.name = s[0];
                    if (!SpriteDic.ContainsKey(item.name))
                    {
                        SpriteDic.Add(item.name, item);
                    }
                    else
                    {
                        MessageBox.Show("加载重复项", "Duplicated texture loaded." + item.name);
                    }
                }
            }
            else
            {
                // For boss.png the key becomes boss, and the sprite is renamed to match before it
                // is added.
                string name = FInfo.Name.Replace(FInfo.Extension, string.Empty);

                if (!SpriteDic.ContainsKey(name))
                {
                    SpMain.name = name;
                    SpriteDic.Add(name, SpMain);
                }
                else
                {
                    MessageBox.Show("加载重复项", "Duplicated texture loaded." + name);
                }

            }

        }

        /// <summary>
        /// Indexes the dictionary directly, so an unknown name throws KeyNotFoundException rather
        /// than returning null.
        /// </summary>
        public Sprite GetSprite(string Name)
        {
            return SpriteDic[Name];
        }
    }
}
