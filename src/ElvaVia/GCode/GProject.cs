/*
 * Holds a G-code project in memory and on disk: its files, programs, machine and axis setup, work
 * spaces and M-code list, saved and loaded as one binary object graph. Create must run first,
 * because it builds the lists that the ProjectPath setter and the unit methods use. Setting
 * ProjectPath then fills the file list from that folder. Word splits one text token into a letter
 * and a number so tokens can be matched. The axis methods check IDs against
 * ZalmeRex.Motion.axisList and keep the axis list and rotary axis in static fields shared by every
 * project.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace ElvaVia.GCode
{
    [Serializable()]
    public class GFileInfo
    {
        /// <summary>
        /// 0 base
        /// </summary>
        internal int LineCount { get; set; }
        internal int Length { get; set; }

        public string filePath;
        /// <summary>
        /// Keyed by line number, with the last character index of that line as the value; the
        /// binder lets it load because Dictionary`2 is listed and int is primitive.
        /// </summary>
        public Dictionary<int, /*LastIndex*/int> lineEndIndex = new Dictionary<int, int>();
        internal bool isMain = false;

        /// <summary>
        /// G-Code or User-G-Code / false = Subroutine
        /// </summary>
        public bool isGCode = true;
        public GFileInfo(string filePath, bool isGCode = true)
        {
            this.filePath = filePath;
            this.isGCode = isGCode;
        }
    }

    [Serializable()]
    public class GProgram
    {
        public string title;
        public int programNo = 0;
        public int index;
        public string source;
        internal GFileInfo fileInfo;
        public bool isMain = false;
        public int calledCount = 0;
    }

    [Serializable()]
    public class Word
    {
        private char label;
        public float Value;
        private string stringValue;
        public Code codeType;
        public bool IsWord;

        public char Label
        {
            get
            {
                return label;
            }
            set
            {
                label = value;
                // Enum.Parse throws ArgumentException when the letter is not a member name of
                // Code, so such a token fails inside the constructor.
                codeType = (Code)Enum.Parse(typeof(Code), label.ToString());
            }
        }

        public string StringValue
        {
            get
            {
                return stringValue;
            }
            set
            {
                stringValue = value;
                // The first character becomes the label, upper-cased so "g1" and "G1" compare
                // equal; an empty string throws here because index 0 does not exist.
                Label = Char.ToUpper(stringValue[0]);

                // The rest of the token is the number: "G01" gives Value 1 and IsWord true, while
                // "X" leaves an empty rest, fails to parse and ends with Value -1 and IsWord
                // false.
                if (float.TryParse(StringValue.Substring(1), out Value))
                    IsWord = true;
                else
                {
                    IsWord = false;
                    Value = -1;
                }
            }
        }
        public Word(string word)
        {
            this.StringValue = word;
        }

        public bool Matches(Word a)
        {
            // Both letter and value must agree; "X1" and "X1.0" both parse to 1.0f and therefore
            // match.
            return ((a.codeType == this.codeType) & (a.Value == this.Value));
        }
    }

    [Serializable()]
    public class GProject : IProjectInfo
    {
        public string ProjectName { get; set; }
        public Enums.ProjectType ProjectType { get; set; }
        private string projectPath;
        public string ProjectPath
        {
            get { return projectPath; }
            set
            {
                projectPath = value;

                // Both paths use ProjectName as it is at this moment, so set ProjectName first,
                // because a later rename leaves them stale. Example: path Proj and name A give
                // Proj\bin\ and Proj\bin\A.gpf.
                OutputDirPath = string.Format(@"{0}\bin\", ProjectPath, ProjectName);
                OutputFilePath = string.Format(@"{0}\bin\{1}.gpf", ProjectPath, ProjectName);


                // fileInfoList must already exist, which Create ensures; the parameterless
                // constructor leaves it null. Only files directly in the folder are listed, and
                // each is marked as G-code by default.
                fileInfoList.Clear();
                string[] allArray = Directory.GetFiles(projectPath);
                foreach (string s in allArray)
                    fileInfoList.Add(new GFileInfo(s));
            }
        }
        public string OutputDirPath { get; set; }
        public string OutputFilePath { get; set; }

        #region <<< WelredexSoft MC Library >> Relation >>

        //움직이는 Motor 이용의 경우 사용되는 변수는 다음과 같다 
        internal static int[] aList; //축의 인수	[in] 제어 축 번호 M축 배열

        /// <summary>
        /// Static like aList, so both are shared by all projects and are not written by Save; -1
        /// means no rotary axis is set.
        /// </summary>
        internal static int rotaryID = -1;

        /// <summary>
        /// One unknown ID returns false and leaves aList unchanged. The caller's array is kept by
        /// reference, so later changes to that array show through.
        /// </summary>
        public bool SetAxisList(int[] axisList)
        {
            foreach (int axis in axisList)
            {
                if (!ZalmeRex.Motion.axisList.Exists(x => x.ID.Equals(axis))) return false;
            }
            aList = axisList;

            return true;
        }

        public bool SetRotaryAxis(int axisID)
        {
            // rotaryID changes only when the ID is found; otherwise it keeps its old value.
            Info_Axis ax = ZalmeRex.Motion.axisList.Find(x => x.ID == axisID);
            if (ax != null) rotaryID = ax.ID;

            return ax != null;
        }

        public bool SetUnit_mm(int axisID, double unit)
        {
            if (!IsAxisValid(axisID)) return false;
            // IsAxisValid runs first, so GetAxisIndex cannot return -1 here. The index comes from
            // the axis's own info, not from its position in axisList.
            int index = GetAxisIndex(axisID);

            machineInfo.axisSetup[index].unitDist_mm = unit;
            return true;
        }

        public double GetUnit_mm(int axisID, ref int errorCode)
        {
            if (!IsAxisValid(axisID))
            {
                // On success errorCode keeps the value the caller passed in, so callers should
                // preset it.
                errorCode = -90012;
                return 0;
            }
            int axIndex = GetAxisIndex(axisID);
            return machineInfo.axisSetup[axIndex].unitDist_mm;
        }

        public bool SetUnit_inch(int axisID, double unit)
        {
            if (!IsAxisValid(axisID)) return false;
            int index = GetAxisIndex(axisID);

            machineInfo.axisSetup[index].unitDist_inch = unit;
            return true;
        }

        public double GetUnit_inch(int axisID, ref int errorCode)
        {
            if (!IsAxisValid(axisID))
            {
                errorCode = -90012;
                return 0;
            }
            int axIndex = GetAxisIndex(axisID);
            return machineInfo.axisSetup[axIndex].unitDist_inch;
        }

        /// <summary>
        /// Linear search by ID that returns -1 when the ID is absent; callers avoid that case by
        /// calling IsAxisValid first.
        /// </summary>
        int GetAxisIndex(int axisID)
        {
            Info_Axis axis = ZalmeRex.Motion.axisList.Find(x => x.ID.Equals(axisID));
            if (axis == null) return -1;

            return axis.info.axisIndex;            
        }

        bool IsAxisValid(int axisID)
        {
            return ZalmeRex.Motion.axisList.Exists(x => x.ID.Equals(axisID));
        }

        #endregion

        #region <<< public instance field(file I/O) >>>
        
        public List<GMotionBlock> motionBlockList = new List<GMotionBlock>();
        internal List<GProgram> programList;
        public List<GFileInfo> fileInfoList;
        public MachineInfo machineInfo;
        public Space[] workSpace;
        #endregion
        public GProject()
        {

        }
        public GProject(string name)
        {
            Create(name);
        }
        /// <summary>
        /// Rebuilds every collection except motionBlockList, which comes from its field initializer
        /// and is not reset here. Returns this so calls can be chained.
        /// </summary>
        public GProject Create(string name)
        {
            this.ProjectName = name;

            fileInfoList = new List<GFileInfo>();
            programList = new List<GProgram>();
            machineInfo = new MachineInfo();
            workSpace = new Space[6];
            mCodeList = new List<MCodeToIO>();
            // Each slot gets its own Space, so no work space is null.
            for (int i = 0; i < workSpace.Length; ++i)
                workSpace[i] = new Space();

            // Without a device and a motion layer, aList keeps whatever was stored before,
            // possibly null. Otherwise it lists every axis ID in axisList order.
            if (ZalmeRex.Device != null && ZalmeRex.Motion != null)
            {
                aList = new int[ZalmeRex.Motion.AxisCount];
                for (int i = 0; i < aList.Length; i++)
                {
                    aList[i] = ZalmeRex.Motion.axisList[i].ID;
                }
            }
            return this;
        }
        public void Save(string filePath)
        {
            BinaryFormatter serializer = new BinaryFormatter();
            // FileMode.Create overwrites an existing file, and every object reachable from this
            // project must be serializable.
            using (FileStream writer = new FileStream(filePath, System.IO.FileMode.Create))
            {
                serializer.Serialize(writer, this);
            }
        }
        /// <summary>
        /// Returns a new project read from the file and leaves this instance untouched, so callers
        /// must use the result.
        /// </summary>
        public GProject Load(string filePath)
        {
            BinaryFormatter serializer = new BinaryFormatter();
            serializer.Binder = new ProjectTypeBinder();
            using (FileStream reader = new FileStream(filePath, System.IO.FileMode.Open))
            {
                return (GProject)serializer.Deserialize(reader);
            }
        }


        public List<MCodeToIO> mCodeList;

        /// <summary>
        /// 프로젝트 파일에는 이 라이브러리의 형식과 값, 그 컬렉션만 들어 있다. A project file holds only this library's
        /// types, plain values and the lists of them: any other type a file names is refused before it is made.
        /// </summary>
        sealed class ProjectTypeBinder : SerializationBinder
        {
            static readonly string[] collections = { "System.Collections.Generic.List`1", "System.Collections.Generic.Dictionary`2",
                "System.Collections.Generic.KeyValuePair`2", "System.Collections.Generic.GenericEqualityComparer`1" };

            public override Type BindToType(string assemblyName, string typeName)
            {
                // A name that resolves to no type, or to a type outside the allowed set, stops
                // deserialization with SerializationException before anything of that type is
                // made.
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || !IsProjectType(type))
                    throw new SerializationException(string.Format("A project file may not hold {0}", typeName));
                return type;
            }

            static bool IsProjectType(Type type)
            {
                // Arrays are judged by their element type, so int[] passes because int is
                // primitive.
                if (type.IsArray) return IsProjectType(type.GetElementType());
                if (type.IsGenericType)
                    return Array.IndexOf(collections, type.GetGenericTypeDefinition().FullName) >= 0 && Array.TrueForAll(type.GetGenericArguments(), IsProjectType);
                // Besides primitives and string, Color is the only type from outside this assembly
                // that is let in; enums pass only if they are declared in this assembly.
                return type.IsPrimitive || type == typeof(string) || type == typeof(System.Drawing.Color) || type.Assembly == typeof(GProject).Assembly;
            }
        }
    }
}
