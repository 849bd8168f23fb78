/*
 * Keeps program settings and layout data as [Serializable] classes and moves them to and from
 * files with BinaryFormatter. save turns an object into bytes with ObjectToBytes and writes them
 * to a path. inputfile reads those bytes back through BytesToObject, which installs SettingsBinder
 * so that only a limited set of types can be rebuilt. Any class added here must keep
 * [Serializable], and its field types must pass SettingsBinder.Allowed, or reading the file back
 * will throw.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Serialization
{
    /// <summary>
    /// The nested classes are plain field bags with defaults, and the static methods at the bottom
    /// serialize any of them.
    /// </summary>
    public class Serialization
    {
        [Serializable]
        public class MainInfo
        {
            public Bitmap BackImg;
            /// <summary>
            /// Field initializers apply only to objects made with new; an object returned by
            /// BytesToObject gets each stored field exactly as it was saved.
            /// </summary>
            public List<LabelsInfo> MainData = new List<LabelsInfo>();
        }

        [Serializable]
        public class LabelsInfo
        {
            public List<string> SoftPathList = new List<string>();
        }

        [Serializable]
        public class SoftInfo
        {
            public string Text = string.Empty;
            public Color ForeColor = Color.Black;
            /// <summary>
            /// An entry left at its defaults is black text on white in a 100 by 100 box with no
            /// icon.
            /// </summary>
            public Size Size_ = new Size(100, 100);
            public Image SoftIco = null;
            public Color BackColor = Color.White;
            public Point TextP = new Point();
            public Point IcoP = new Point();
            public string SoftPath = string.Empty;
            public List<Submenu> SubmenuList = new List<Submenu>();
        }

        [Serializable]
        public class Submenu
        {
            public string Name = string.Empty;
            public string Parameter = string.Empty;
        }

        [Serializable]
        public class RegUserData
        {
            public string PassInfo = "";
            public string NicInfo = "";
            /// <summary>
            /// Each entry is a string array, so the binder resolves it as List of string[], which
            /// passes through the List check, then the array check, then the string check.
            /// </summary>
            public List<string[]> DataUserList = new List<string[]>();
        }

        /// <summary>
        /// Field prefixes group settings by the form section named in the comments, and each group
        /// has its own keyword list, thread count and limits.
        /// </summary>
        [Serializable]
        public class DataManagementData
        {
            //高级采集
            public List<string> gjcj_keyword = new List<string>(); //关键词列表
            public string gjcj_sqlstr = "";//搜索采集SQL语法
            public int gjcj_threadnum = 1; //采集线程数
            public int gjcj_minpage = 1;   //最小采集页
            public int gjcj_maxpage = 50;  //最大采集页

            //在线采集
            public List<string> online_keyword = new List<string>();
            public string online_sqlstr = "";
            public int online_threadnum = 1;//采集线程数
            public int online_minpage = 1;  //最小采集页
            public int online_maxpage = 50;//最大采集页

            //微群采集
            public int wq_threadnum = 1;//采集线程
            public int wq_MaxNum = 5000;//最大数量
            public bool wq_gl_gl = false;//关联
            public bool wq_gl_lx = false;//类型
            public bool wq_qb = false;//全部
            public List<string> wq_keyword = new List<string>();

            //翻看关注采集
            public bool fsgz_gz = true;//关注
            public int fsgz_threadnum = 1;//线程数
            public int fsgz_maxnum = 5000;//最大数量
            public List<string> fsgz_keyword = new List<string>();

            public string UserNamestr = "";
            public string Passstr = "";

        }

        /// <summary>
        /// Numeric-looking values here are kept as text, so they must be parsed before use as
        /// numbers.
        /// </summary>
        [Serializable]
        public class Micro_BoData
        {
            public bool cb_At_ = false;//是否被@用户
            public string tb_AtNums_a_ones_ = "1";//a_ones个 一个@用户
            public string tb_yc_ = "5";
            public string tb_everyUserSendNum_ = "1";
            public string tb_threadnum_ = "1";
            public bool cb_useApi_ = false;
        }

        [Serializable]
        public class LetterOperationData
        {
            public string tb_ys_ = "5";
            public string tb_nums_ = "1";
            public string tb_threadnum_ = "1";
        }

        [Serializable]
        public class FollowOperationData
        {
            public bool cb_xh_ = false;
            public bool rb_gz_ = true;//关注
            public string tb_num_ = "5";
            public bool cb_qxqb_ = false;
            public bool cb_tghf_ = false;
            public string tb_threadnum_ = "1";
            public string tb_jg_ = "5";
        }

        [Serializable]
        public class ModifyingDataData
        {
            public List<string> nicInfoList = new List<string>();
            public List<string> ExplanationInfoList = new List<string>();

            public string uc_sf_ = "1000";
            public string uc_si_ = "1000";
            public string uc_sex_ = "男";

            public string tb_url_ = "";

            public string tb_imgpath_ = "";

            public string tb_passinfo_ = "";

            public string uc_cysf_ = "1000";
            public string uc_cysi_ = "1000";

            public string tb_xc_ = "1";

            public string tb_ys_ = "5000";
        }

        [Serializable]
        public class AccountDetectionData
        {
            public string tb_user_ = "";
            public string tb_pass_ = "";
            public string tb_threadnum_ = "1";
        }

        [Serializable]
        public class CommentsForwardingData
        {
            //评论
            public bool cb_at_ = false; //AT
            public string tb_Atnum_ = "";

            public int cj_cjType = 0; //采集方式
            public bool cj_savetogroup = false;//采集的信息保存分组
            public string cj_groupname = "";//分组名称

            public string cj_SqlStr = "";//搜索采集条件
            public int cj_ThreadNum = 1;//采集线程
            public int cj_PageNum = 10;//采集页数
            public List<string> cj_DataList = new List<string>();//采集词库
            /// <summary>
            /// As with DataUserList, a List of string arrays, which the binder accepts.
            /// </summary>
            public List<string[]> cj_FansList = new List<string[]>();//粉丝列表
            public bool cj_EveryPageFrist = true;//每页数据靠前的人

            public List<string> cj_UrlList = new List<string>();//URL列表

            public int cz_cjType = 0;//采集方式
            public bool cz_Parameter1 = false;//采集类型Parameter1
            public bool cz_Parameter2 = false;
            public bool cz_Parameter3 = false;
            public int cz_EveryUser_num = 5;//每个用户采集
            public int cz_Sleeptime = 5;//暂停采集

            public int cz_ThreadNum = 1;//线程数
            public bool cz_UseAPI = false;//用API接口
            public bool cz_UseMobile = true;//用手机号登录
        }

        /// <summary>
        /// Bitmap and Icon fields come from the System.Drawing assembly, which Allowed accepts by
        /// comparing against the Bitmap assembly.
        /// </summary>
        [Serializable]
        public class OemProxy
        {
            public string Name_ = string.Empty;
            public Bitmap BigLogoForLogin = null;
            public Bitmap BcImgForLogin = null;
            public Bitmap Logo = null;
            public Icon Logoico = null;
            public string PayUrl = string.Empty;
            public string ProxyGSID = string.Empty;
            public string ForRegName = string.Empty;
            public string SoftName = string.Empty;

            public List<string> CustomerUrl = new List<string>();
            public string CourseUrl = string.Empty;
            public string NoticeUrl = string.Empty;
            public string BigThingUrl = string.Empty;
            public string CustomUrl = string.Empty;

            /// <summary>
            /// The binder lets object through, but each element's real type is bound separately, so
            /// an element whose type fails Allowed makes loading the whole file throw.
            /// </summary>
            public List<object> AnyList = new List<object>();

        }

        [Serializable]
        public class AnyClass
        {
            public object AnyData = null;
        }

        /// <summary>
        /// 序列化
        /// </summary>
        public static byte[] ObjectToBytes(Object obj)
        {
            //序列化:将一个范型对象转换成字节数组
            using (MemoryStream ms = new MemoryStream())
            {
                IFormatter formatter = new BinaryFormatter();
                // Throws SerializationException if the object graph reaches a type that is not
                // serializable; nothing is returned in that case.
                formatter.Serialize(ms, obj);

                // ToArray copies only the bytes written, not the stream's spare buffer capacity.
                return ms.ToArray();
            }
        }

        /// <summary> 
        /// 反序列化
        /// </summary> 
        public static Object BytesToObject(byte[] Bytes)
        {
            //反序列化:将一个字节数组转换成一个对象
            using (MemoryStream ms = new MemoryStream(Bytes))
            {
                IFormatter formatter = new BinaryFormatter();
                // The binder must be set before Deserialize, because it is consulted as type names
                // are read from the stream.
                formatter.Binder = new SettingsBinder();//只还原设置类型,不认文件里的其他类型
                return formatter.Deserialize(ms);
            }

        }

        /// <summary>
        /// 反序列化只认: 本程序集的设置类, System.Drawing 的图片、颜色、坐标, 基本类型, 以及它们的 List 和数组
        /// </summary>
        class SettingsBinder : SerializationBinder
        {
            /// <summary>
            /// Returns the resolved type, or throws so the whole deserialization stops at the first
            /// refused name.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                // With throwOnError false an unresolvable name yields null instead of an
                // exception, and the null check below turns that into a SerializationException.
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null || !Allowed(type))
                {
                    throw new SerializationException("不允许反序列化的类型: " + typeName);
                }
                return type;
            }

            static bool Allowed(Type type)
            {
                // Arrays are judged by element type, so string[] and string[][] pass while an
                // array of a refused type fails.
                if (type.IsArray)
                {
                    return Allowed(type.GetElementType());
                }
                // Only List<T> is accepted among generic types, and its argument is checked
                // recursively; for example List<LabelsInfo> passes through the assembly test,
                // while any other generic type is refused.
                if (type.IsGenericType)
                {
                    return type.GetGenericTypeDefinition() == typeof(List<>) && Allowed(type.GetGenericArguments()[0]);
                }
                // Non-generic types pass if they come from this assembly or the System.Drawing
                // assembly, are primitive (int, bool and similar), or are exactly string or
                // object.
                return type.Assembly == typeof(Serialization).Assembly || type.Assembly == typeof(Bitmap).Assembly
                    || type.IsPrimitive || type == typeof(string) || type == typeof(object);
            }
        }

        //存
        public static void save(string Path, object SenderFile)//传入文件路径和文件数据
        {
            // Serialization runs before the file is opened, so if it throws the existing file is
            // left untouched; otherwise the file is replaced completely.
            File.WriteAllBytes(Path, ObjectToBytes(SenderFile));
        }

        //取
        public static object inputfile(string Path)//传入文件路径
        {
            // The result is a plain object; callers must cast it to the class that was saved, and
            // a missing file or refused type throws.
            return BytesToObject(File.ReadAllBytes(Path));
        }
    }
}
