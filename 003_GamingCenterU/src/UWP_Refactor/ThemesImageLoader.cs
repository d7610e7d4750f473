/*
 * Resolves theme images and settings files for the UI. Images are loaded from pack URIs inside an
 * assembly, under a switchable folder held in the static ImagePath. SetImageLoadPath changes that
 * folder, and every later LoadBitmapFromResource call, such as the ones in SystemView.Reflash,
 * reads from it. Other helpers read logos, icons and language or style JSON from a "logo" folder
 * one level above the application directory. The remaining methods swap the last merged resource
 * dictionary or hand a page to its own IThemesChange implementation.
 */
using GamingCenterU;
using GamingCenterU.Views;
using System;
using System.IO;
using System.Reflection;
using System.Windows.Media.Imaging;
using System.Xml.Serialization;
using System.Threading.Tasks;
using System.Windows.Markup;
using System.Windows;
using System.Windows.Controls;

namespace UWP_Refactor
{
    public static class ThemesImageLoader
    {

        const string DefalutImagePath = @"Assets/V1/";

        /// <summary>
        /// Process-wide mutable state: the folder used by LoadBitmapFromResource; it always ends
        /// with '/'.
        /// </summary>
        static string ImagePath = @"Assets/V1/";

        /// <summary>
        /// Keeps only the first segment of the current path, so item "V2" gives "Assets/V2/". The
        /// switch happens only if that folder holds bg.png; otherwise the old path stays.
        /// </summary>
        public static void SetImageLoadPath(string item, Assembly assembly = null)
        {
            if (assembly == null)
            {
                // GetCallingAssembly names the assembly of the method that called this one, so
                // resources are looked up in the caller's assembly.
                assembly = Assembly.GetCallingAssembly();
            }

            var name = ImagePath.Split('/');

            string path = $"{name[0]}/{item}/";

            if (ResourceExists($"{path}bg.png", assembly)) ImagePath = path;

        }
        /// <summary>
        /// 確認資源是否存在
        /// </summary>
        /// <param name="resourceName"></param>
        /// <param name="assembly"></param>
        /// <returns></returns>
        static bool ResourceExists(string resourceName, Assembly assembly)
        {
            try
            {
                // Building the BitmapImage from the pack URI throws when the resource can't be
                // loaded; any exception is taken to mean the resource is absent.
                var bitmapImage = new BitmapImage(new Uri("pack://application:,,,/" + assembly.GetName().Name + ";component/" + resourceName, UriKind.Absolute));
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static BitmapImage LoadBitmapFromResource(string pathInApplication, Assembly assembly = null)
        {
            string path;

            if (assembly == null)
            {
                assembly = Assembly.GetCallingAssembly();
            }

            if (pathInApplication[0] == '/')
            {
                pathInApplication = pathInApplication.Substring(1);
            }

            BitmapImage image = null;


            path = ImagePath + pathInApplication;
            image = new BitmapImage(new Uri(@"pack://application:,,,/" + assembly.GetName().Name + ";component/" + path, UriKind.Absolute));


            return image;
        }

        /// <summary>
        /// 設置圖片
        /// </summary>
        /// <param name="imagepath"> LOGO路徑資料</param>
        /// <param name="Image">想設置置入的IMAGE</param>
        /// <param name="assembly">默認程式集</param>
        public static void LoadBitmapFromImagePath(string imagepath, Image Image, Assembly assembly = null)  
        {

            try
            {
                if (assembly == null)
                {
                    assembly = Assembly.GetCallingAssembly();
                }
             
                // GetParent of a base directory ending in a separator returns that directory
                // itself, so with C:\App\bin\ the result of .Parent is C:\App.
                string ParentDir = Directory.GetParent(AppDomain.CurrentDomain.BaseDirectory).Parent.FullName;
                // The file name comes from the Image's Name, so an Image named "Logo" looks for
                // {parent}\{imagepath}\Logo.png.
                string path = Path.Combine(ParentDir, imagepath, Image.Name);
                // If the file is missing, the Image's current Source is left as it is; any
                // exception is swallowed.
                if (File.Exists(path + ".png"))
                {
                    var imageuri = new Uri(path + ".png");
                    Image.Source = new BitmapImage(imageuri);
                }
                else
                {
                }
            }
            catch (Exception )
            {

            }
            }


        /// <summary>
        /// 設置圖標
        /// </summary>
        /// <param name="imagepath"></param>
        /// <param name="assembly"></param>
        /// <returns></returns>
        public static BitmapImage LoadIconFromImagePath(string imagepath, Assembly assembly = null)
        {

            try
            {
                if (assembly == null)
                {
                    assembly = Assembly.GetCallingAssembly();
                }

                string ParentDir = Directory.GetParent(AppDomain.CurrentDomain.BaseDirectory).Parent.FullName;

                string fileName = null;
                DirectoryInfo di = new DirectoryInfo(Path.Combine(ParentDir, imagepath));
                // Each .ico file found overwrites fileName, so when several exist, the last one
                // GetFiles returns wins.
                foreach (FileInfo fi in di.GetFiles("*.ico", SearchOption.TopDirectoryOnly))
                {
                    fileName = fi.Name;
                }
                if (fileName != null)
                {
                    string path = Path.Combine(ParentDir, imagepath, fileName);


                    if (File.Exists(path))
                    {
                        var imageuri = new Uri(path);

                        return new BitmapImage(imageuri);
                    }
                }
            }
            catch (Exception )
            {

            }
            // Returns null when no .ico file is found, the folder is missing, or any step throws.
            return null;
        }

        public async static Task<T> LoadLanguageResourceFromPath<T>(string language, Assembly assembly)
        {
            string LanguagePath = "Language";
            string ParentDir = Directory.GetParent(AppDomain.CurrentDomain.BaseDirectory).Parent.FullName;
            string path = Path.Combine(ParentDir, "logo", LanguagePath);

            // Example: language "en" reads {parent}\logo\Language\en.json; a missing file yields
            // default(T), which is null for reference types.
            string filepath = path + "\\" + language + ".json";

            if (File.Exists(filepath))
            {              
                string lang = File.ReadAllText(filepath);
                return await UWP_Refactor.Helpers.Json.ToObjectAsync<T>(lang);
              
            }
            return default(T);
        }

        public async static Task<T> LoadStyleResourceFromPath<T>(string stylestring, Assembly assembly)
        {
            string StylePath = "Style";
            string ParentDir = Directory.GetParent(AppDomain.CurrentDomain.BaseDirectory).Parent.FullName;
            string path = Path.Combine(ParentDir, "logo", StylePath);

            string filepath = path + "\\" + stylestring + ".json";


            if (File.Exists(filepath))
            {
                string lang = File.ReadAllText(filepath);
                return await UWP_Refactor.Helpers.Json.ToObjectAsync<T>(lang);

            }
            return default(T);
        }


        /// <summary>
        /// Overwrites the style JSON with Value only when the file already exists; it never creates
        /// one.
        /// </summary>
        public async static void SaveStyleResourceFromPath<T>(string stylestring, T Value, Assembly assembly = null)
        {
            string StylePath = "Style";
            string ParentDir = Directory.GetParent(AppDomain.CurrentDomain.BaseDirectory).Parent.FullName;
            string path = Path.Combine(ParentDir, "logo", StylePath);

            string filepath = path + "\\" + stylestring + ".json";
            if (File.Exists(filepath))
            {
                File.WriteAllText(filepath, Newtonsoft.Json.JsonConvert.SerializeObject(Value));     
            }
        }

        public static void ChangeThemesStyle(string pathInApplication, Assembly assembly = null)
        {
            if (assembly == null)
            {
                assembly = Assembly.GetCallingAssembly();
            }

            if (pathInApplication[0] == '/')
            {
                pathInApplication = pathInApplication.Substring(1);
            }

            var newdictionary = new Uri(@"pack://application:,,,/" + assembly.GetName().Name + ";component/Themes/" + pathInApplication + ".xaml", UriKind.Absolute);

            var count = Application.Current.Resources.MergedDictionaries.Count;

            // The theme dictionary is expected to be the last merged dictionary. It is removed
            // before the new one is added, so the new theme takes its place; with no merged
            // dictionaries, RemoveAt(-1) throws.
            Application.Current.Resources.MergedDictionaries.RemoveAt(count - 1);

            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = newdictionary });

        }


        /// <summary>
        /// 樣式置換
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="objcet"> 需要置換的頁面</param>
        public static void ChangeThemesImage<T>(T objcet, Assembly assembly = null)
        {
            if (assembly == null)
            {
                assembly = Assembly.GetCallingAssembly();
            }

            // Objects that do not implement IThemesChange are left untouched.
            if (objcet is IThemesChange)
            {

                IThemesChange IThemescontainer = objcet as IThemesChange;
                IThemescontainer.ChangeThemes();
            }
        }

    }
}
