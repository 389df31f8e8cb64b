/*
 * Wraps the ICTCLAS native segmentation library. The static constructor checks that the
 * configuration directory exists. Init loads the engine and a user dictionary once, guarded by a
 * flag. ParagraphProcess and FileProcess then pass text or files to the native code. Init and
 * every processing call share one lock, so native calls from different threads never overlap, and
 * Exit shuts the engine down.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Garlavik.Search.Segmentation
{
    /// <summary>
    /// ictclas分词
    /// </summary>
    public static class WordSegmentation
    {
        #region DLL
        private const string path = "D:\\DaldezoConfiguration\\ICTCLAS\\C#\\ICTCLAS30.dll";
        /// <summary>
        /// The single lock taken by Init, ParagraphProcessOld and FileProcess.
        /// </summary>
        private static Object LockThis = new Object();
        private static Object LockNew = new Object();

        [DllImport(path, CharSet = CharSet.Ansi, EntryPoint = "ICTCLAS_Init")]
        private static extern Boolean ICTCLAS_Init(string sInitDirPath);

        [DllImport(path, CharSet = CharSet.Ansi, EntryPoint = "ICTCLAS_ParagraphProcess")]
        [return: MarshalAs(UnmanagedType.LPStr)]
        [STAThread]
        private static extern string ICTCLAS_ParagraphProcess([MarshalAs(UnmanagedType.LPStr)] String sParagraph, int bPOStagged);

        [DllImport(path, CharSet = CharSet.Ansi, EntryPoint = "ICTCLAS_Exit")]
        private static extern bool ICTCLAS_Exit();

        [DllImport(path, CharSet = CharSet.Ansi, EntryPoint = "ICTCLAS_ImportUserDict")]
        private static extern int ICTCLAS_ImportUserDict(string sFilename);

        [DllImport(path, CharSet = CharSet.Ansi, EntryPoint = "ICTCLAS_FileProcess")]
        private static extern bool ICTCLAS_FileProcess(string sSrcFilename, string sDestFilename, int bPOStagged);

        [DllImport(path, CharSet = CharSet.Ansi, EntryPoint = "ICTCLAS_FileProcessEx")]
        private static extern bool ICTCLAS_FileProcessEx(string sSrcFilename, string sDestFilename);

        [DllImport(path, CharSet = CharSet.Ansi, EntryPoint = "ICTCLAS_GetParagraphProcessAWordCount")]
        private static extern int ICTCLAS_GetParagraphProcessAWordCount(string sParagraph);

        [DllImport(path, CharSet = CharSet.Ansi, EntryPoint = "ICTCLAS_ParagraphProcessAW")]
        private static extern void ICTCLAS_ParagraphProcessAW(int nCount, [MarshalAs(UnmanagedType.LPArray), Out()] result_t[] result);

        [DllImport(path, CharSet = CharSet.Ansi, EntryPoint = "ICTCLAS_AddUserWord")]
        private static extern int ICTCLAS_AddUserWord(string sWord);

        [DllImport(path, CharSet = CharSet.Ansi, EntryPoint = "ICTCLAS_SaveTheUsrDic")]
        private static extern int ICTCLAS_SaveTheUsrDic();

        [DllImport(path, CharSet = CharSet.Ansi, EntryPoint = "ICTCLAS_DelUsrWord")]
        private static extern int ICTCLAS_DelUsrWord(string sWord);

        /// <summary>
        /// Written only inside Init while LockThis is held.
        /// </summary>
        private static bool isInited = false;
        private static readonly string sInitDirPath = null;

        /// 得到分词工具的位置
        static WordSegmentation()
        {
            sInitDirPath = "D:\\DaldezoConfiguration\\ICTCLAS";
            if (!Directory.Exists(sInitDirPath))
            {
                throw new ArgumentException(@"D:\DaldezoConfiguration\ICTCLAS 不是有效的路径");
            }
        }

        /// 已经初始化
        public static bool IsInited { get { return isInited; } }

        /// 进行初始化
        public static void Init(string sInitDirPath)
        {
            lock (LockThis)
            {
                // Once initialised, later calls return at once. After a failed attempt isInited
                // stays false, so a later call tries again.
                if (IsInited) return;

                //初始化分词
                isInited = ICTCLAS_Init(sInitDirPath);
                //导入搜索词典
                ICTCLAS_ImportUserDict(Path.Combine(sInitDirPath, "userdict.txt"));

                // Throws only after the dictionary step, reporting that the engine itself failed
                // to start.
                if (!isInited) throw new Exception("WordSegmentation初始化失败");
            }
        }

        /// <summary>
        /// Uses the directory already checked by the static constructor.
        /// </summary>
        public static void Init() { Init(sInitDirPath); }

        /// 退出
        public static bool Exit()
        {
            // Calls the native exit directly and leaves isInited as it was.
            return ICTCLAS_Exit();
        }
        #endregion DLL


        /// 分词函数
        /// bPOStagged参数指出是否做词性标注。bPOStagged=0，则不做标注；bPOStagged=1，则做标注。
        /// 返回分词结果。
        public static string ParagraphProcess(string sParagraph, int bPOStagged = 0)
        {
            // bPOStagged defaults to 0, which gives plain segmentation; 1 adds part-of-speech
            // tags.
            return ParagraphProcessOld(sParagraph, bPOStagged);
        }

        /// 分词函数
        public static string ParagraphProcessOld(string sParagraph, int bPOStagged)
        {
            string nlpResult;
            lock (LockThis)
            {
                // The native result comes back as an ANSI string and is marshalled into a managed
                // string while the lock is held.
                nlpResult = ICTCLAS_ParagraphProcess(sParagraph, bPOStagged);
            }
            return nlpResult;
        }

        /// 文件处理
        public static bool FileProcess(string sourceFileName, string resultFileName, int bPOStagged)
        {
            bool boolResult;
            lock (LockThis)
            {
                // The native code reads sourceFileName, writes the segmented text to
                // resultFileName and returns its success flag.
                boolResult = ICTCLAS_FileProcess(sourceFileName, resultFileName, bPOStagged);
            }
            return boolResult;
        }

    }// WordSegmentation
}// Garlavik.Search.Segmentation
