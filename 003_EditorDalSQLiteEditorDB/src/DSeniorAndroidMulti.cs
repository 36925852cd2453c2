using System.Text;
using Pro.Common;
using Editor.DalInterface.EditorDB;
using Editor.Domain.EditorDB;
using System.Data.Common;
using System.Data.SQLite;
using Editor.DalSQLite.Basic;


namespace Editor.DalSQLite.EditorDB
{
    /// <summary>
    /// 高级安卓校准数据的存取操作(多附加参数SQLite版本)
    /// </summary>
    public partial class DSeniorAndroidMulti : DBasic, ISeniorAndroidMulti
    {
        #region -- 副本 --
        /// <summary>
        /// 创建表拷贝，用于提交数据缓存中的数据
        /// </summary>
        /// <param name="aConn">数据库连接</param>
        /// <returns>插入命令</returns>
        public System.Data.Common.DbCommand GetReplaceCommand(System.Data.Common.DbConnection aConn)
        {
            // The command text is assembled in two halves, the column list and then the parameter
            // list. Each parameter in the second half fills the column at the same position in the
            // first half.
            StringBuilder SQLText = new StringBuilder();
            // The column list and the opening of the values clause are only written when SQL
            // storage is in use. The parameter half below is appended either way.
            if (OutManager.s_NoSQL)    //如果不要求SQL数据库操作
            {
                // 空体，作无副作用处理
            }
            else
            {
                // SQLite treats "replace into" as delete-then-insert. A row that clashes with the
                // new one on a primary key or unique constraint is removed first, so saving the
                // same record again overwrites it instead of failing.
                SQLText.Append("replace into " + JW_SeniorAndroidMulti.TableName + "(");
                // Every column entry ends with its own comma. Only the last column in the list
                // leaves it off, so a new column must be added with a comma and placed before the
                // final entry.
                SQLText.Append("stationid,");
                SQLText.Append("devicetype,");
                SQLText.Append("devicecode,");
                SQLText.Append("freqpoint,");
                SQLText.Append("temppoint,");
                SQLText.Append("orilevel,");
                SQLText.Append("voltlevel,");
                SQLText.Append("dcipower,");
                SQLText.Append("akagc,");
                SQLText.Append("hsmc,");
                SQLText.Append("hysensewatch,");
                SQLText.Append("limitovrload,");
                SQLText.Append("staoverload,");
                SQLText.Append("valvestauts,");
                SQLText.Append("atten,");
                SQLText.Append("inphleveldiff,");
                SQLText.Append("samplediff,");
                SQLText.Append("tempsensediff,");
                SQLText.Append("gain,");
                SQLText.Append("phase,");
                SQLText.Append("rfoverload,");
                SQLText.Append("mixoverload,");
                SQLText.Append("mix2overload,");
                SQLText.Append("ifoverload,");
                SQLText.Append("if2overload,");
                SQLText.Append("videooverload,");
                SQLText.Append("zgoverload,");
                SQLText.Append("calibrmagrfgain,");
                SQLText.Append("calibrphaserfgain,");
                SQLText.Append("calibrmagifgain,");
                SQLText.Append("calibrphaseifgain,");
                SQLText.Append("calibrmagif2gain,");
                SQLText.Append("calibrphaseif2gain,");
                SQLText.Append("caltempphase,"); //鉴相校准温度
                SQLText.Append("contractswitchsel,");
                SQLText.Append("inmediagain,");
                SQLText.Append("outmediagain,");
                SQLText.Append("instasafeuphf,");
                SQLText.Append("outstasafeuphf,");
                SQLText.Append("inputsafeuhf,");
                SQLText.Append("poweroutputsafeuhf,");
                SQLText.Append("outputlevel,");
                SQLText.Append("inputpotiometersafeuhf,");
                SQLText.Append("powerinputsafeuhf,");
                SQLText.Append("distortionfeedin,");
                SQLText.Append("v03if2dsfilter,");
                SQLText.Append("v03differential,");
                SQLText.Append("v03maindata,");
                SQLText.Append("v03calibrif,");
                SQLText.Append("fpgatemperature,");

                // The entries from here to the end of the list have matching parameters below in
                // the same order. A column inserted or moved here needs its parameter inserted or
                // moved at the same position in the values half.
                SQLText.Append("fstgmaxsig,");
                SQLText.Append("fstgmaxpos,");
                SQLText.Append("fstgminsig,");
                SQLText.Append("fstgminpos,");
                SQLText.Append("fstgdsigm,");
                SQLText.Append("fstgdel,");
                SQLText.Append("\"8279addr\",");             //主机恒流源参数
                SQLText.Append("abmaxzy,");
                SQLText.Append("abreal,");
                SQLText.Append("abimgn,");
                SQLText.Append("cdmaxzy,");
                SQLText.Append("cdreal,");
                SQLText.Append("cdimgn,");

                SQLText.Append("teststation,");           //检测设备指标
                SQLText.Append("calistation,");            //测试站设备指标

                // These columns have digit names, written in double quotes. Their parameters below reuse the
                // same digits after the prefix, so the digits must be kept identical in both
                // halves.
                SQLText.Append("\"1001\",");        //校准频率读取点1 时间
                SQLText.Append("\"1002\",");        //校准频率读取点2
                SQLText.Append("\"1003\",");        //校准频率读取点3
                SQLText.Append("\"1004\",");        //校准频率读取点4
                SQLText.Append("\"1005\",");        //校准频率读取点5
                SQLText.Append("\"1006\",");        //校准频率读取点6

                SQLText.Append("h1001,");        //校准频率读取点1
                SQLText.Append("h1002,");        //校准频率读取点2
                SQLText.Append("h1003,");        //校准频率读取点3
                SQLText.Append("h1004,");        //校准频率CYJS动态存储 第一个点类型 

                SQLText.Append("h1005,");        //校准频率CYJS动态存储 第二个点类型
                SQLText.Append("h1006,");        //校准频率CYJS动态存储 第三个点类型

                // This block holds six groups of eight columns, s1006 through s1053, one group per
                // calibration point. Each group's first four columns carry the type codes in their
                // comments and the next four follow the same order. Six points times eight columns
                // gives the 48 entries.
                SQLText.Append("s1001,");        //校准频率CYJS 衰减值/通道 1
                SQLText.Append("s1002,");        //校准频率CYJS 衰减值/通道 2
                SQLText.Append("s1003,");        //校准频率CYJS 衰减值/通道 3
                SQLText.Append("s1004,");        //校准频率CYJS 衰减值/通道 4
                SQLText.Append("s1005,");        //校准频率CYJS 衰减值/通道 5

                SQLText.Append("s1006,");      //校准频率CYJS 校准低噪小信号动态存储 第一个点15边带低噪小信号  第一位代表类型 类型1是15边带
                SQLText.Append("s1007,");      //校准频率CYJS 校准25边带小信号 第一个点25边带低噪小信号  只能有一个类型 此处类型为2   
                SQLText.Append("s1008,");      //校准频率CYJS 校准大信号 第一个大信号 类型为1  只能有一个类型 类型为4
                SQLText.Append("s1009,");     //校准频率CYJS 校准小信号 第一个小信号 类型为3

                SQLText.Append("s1010,");     //校准频率CYJS 校准低噪小信号动态存储 第一个点25边带低噪小信号 
                SQLText.Append("s1011,");     //校准频率CYJS 校准25边带小信号 第一个点25边带低噪小信号 
                SQLText.Append("s1012,");     //校准频率CYJS 校准大信号 第一个大信号
                SQLText.Append("s1013,");     //校准频率CYJS 校准小信号 第一个小信号

                SQLText.Append("s1014,");      //校准频率CYJS 校准低噪小信号动态存储 第二个点15边带低噪小信号  第一位代表类型 类型1是15边带
                SQLText.Append("s1015,");      //校准频率CYJS 校准25边带小信号 第二个点25边带低噪小信号  只能有一个类型 此处类型为2   
                SQLText.Append("s1016,");      //校准频率CYJS 校准大信号 第二个大信号 类型为1  只能有一个类型 类型为4
                SQLText.Append("s1017,");     //校准频率CYJS 校准小信号 第二个小信号 类型为3

                SQLText.Append("s1018,");     //校准频率CYJS 校准低噪小信号动态存储 第二个点25边带低噪小信号 
                SQLText.Append("s1019,");     //校准频率CYJS 校准25边带小信号 第二个点25边带低噪小信号 
                SQLText.Append("s1020,");     //校准频率CYJS 校准大信号 第二个大信号
                SQLText.Append("s1021,");     //校准频率CYJS 校准小信号 第二个小信号

                SQLText.Append("s1022,");      //校准频率CYJS 校准低噪小信号动态存储 第三个点15边带低噪小信号  第一位代表类型 类型1是15边带
                SQLText.Append("s1023,");      //校准频率CYJS 校准25边带小信号 第三个点25边带低噪小信号  只能有一个类型 此处类型为2   
                SQLText.Append("s1024,");      //校准频率CYJS 校准大信号 第三个大信号 类型为1  只能有一个类型 类型为4
                SQLText.Append("s1025,");     //校准频率CYJS 校准小信号 第三个小信号 类型为3

                SQLText.Append("s1026,");     //校准频率CYJS 校准低噪小信号动态存储 第三个点25边带低噪小信号 
                SQLText.Append("s1027,");     //校准频率CYJS 校准25边带小信号 第三个点25边带低噪小信号 
                SQLText.Append("s1028,");     //校准频率CYJS 校准大信号 第三个大信号
                SQLText.Append("s1029,");     //校准频率CYJS 校准小信号 第三个小信号

                SQLText.Append("s1030,");      //校准频率CYJS 校准低噪小信号动态存储 第四个点15边带低噪小信号  第一位代表类型 类型1是15边带
                SQLText.Append("s1031,");      //校准频率CYJS 校准25边带小信号 第四个点25边带低噪小信号  只能有一个类型 此处类型为2   
                SQLText.Append("s1032,");      //校准频率CYJS 校准大信号 第四个大信号 类型为1  只能有一个类型 类型为4
                SQLText.Append("s1033,");     //校准频率CYJS 校准小信号 第四个小信号 类型为3

                SQLText.Append("s1034,");     //校准频率CYJS 校准低噪小信号动态存储 第四个点25边带低噪小信号 
                SQLText.Append("s1035,");     //校准频率CYJS 校准25边带小信号 第四个点25边带低噪小信号 
                SQLText.Append("s1036,");     //校准频率CYJS 校准大信号 第四个大信号
                SQLText.Append("s1037,");     //校准频率CYJS 校准小信号 第四个小信号

                SQLText.Append("s1038,");      //校准频率CYJS 校准低噪小信号动态存储 第五个点15边带低噪小信号  第一位代表类型 类型1是15边带
                SQLText.Append("s1039,");      //校准频率CYJS 校准25边带小信号 第五个点25边带低噪小信号  只能有一个类型 此处类型为2   
                SQLText.Append("s1040,");      //校准频率CYJS 校准大信号 第五个大信号 类型为1  只能有一个类型 类型为4
                SQLText.Append("s1041,");     //校准频率CYJS 校准小信号 第五个小信号 类型为3

                SQLText.Append("s1042,");     //校准频率CYJS 校准低噪小信号动态存储 第五个点25边带低噪小信号 
                SQLText.Append("s1043,");     //校准频率CYJS 校准25边带小信号 第五个点25边带低噪小信号 
                SQLText.Append("s1044,");     //校准频率CYJS 校准大信号 第五个大信号
                SQLText.Append("s1045,");     //校准频率CYJS 校准小信号 第五个小信号

                SQLText.Append("s1046,");      //校准频率CYJS 校准低噪小信号动态存储 第六个点15边带低噪小信号  第一位代表类型 类型1是15边带
                SQLText.Append("s1047,");      //校准频率CYJS 校准25边带小信号 第六个点25边带低噪小信号  只能有一个类型 此处类型为2   
                SQLText.Append("s1048,");      //校准频率CYJS 校准大信号 第六个大信号 类型为1  只能有一个类型 类型为4
                SQLText.Append("s1049,");     //校准频率CYJS 校准小信号 第六个小信号 类型为3

                SQLText.Append("s1050,");     //校准频率CYJS 校准低噪小信号动态存储 第六个点25边带低噪小信号 
                SQLText.Append("s1051,");     //校准频率CYJS 校准25边带小信号 第六个点25边带低噪小信号 
                SQLText.Append("s1052,");     //校准频率CYJS 校准大信号 第六个大信号
                SQLText.Append("s1053,");      //校准频率CYJS 校准小信号 第六个小信号

                // The name 515 appears again in the combined entry further down. The values half
                // repeats its parameter in the same two positions, so both halves stay the same
                // length.
                SQLText.Append("\"515\",");

                ////////////////////////////////////////
                // Magnl_xxxx and Phase_xxxx appear in pairs, must in the same order
                ////////////////////////////////////////

                SQLText.Append("magnl_livegainadj,");
                SQLText.Append("phase_livegainadj,");

                SQLText.Append("magnl_movegainadj,");
                SQLText.Append("phase_movegainadj,");

                // From here on, the digit-named columns come in pairs, starting with 608/609 and
                // then 1614 up to 1643. Their parameters below follow the same pairwise order.
                SQLText.Append("\"608\",");
                SQLText.Append("\"609\",");

                SQLText.Append("\"1614\",");
                SQLText.Append("\"1615\",");

                SQLText.Append("\"1616\",");
                SQLText.Append("\"1617\",");

                SQLText.Append("\"1618\",");
                SQLText.Append("\"1619\",");

                SQLText.Append("\"1620\",");
                SQLText.Append("\"1621\",");

                SQLText.Append("\"1622\",");
                SQLText.Append("\"1623\",");

                SQLText.Append("\"1624\",");
                SQLText.Append("\"1625\",");

                SQLText.Append("\"1626\",");
                SQLText.Append("\"1627\",");

                SQLText.Append("\"1628\",");
                SQLText.Append("\"1629\",");

                SQLText.Append("\"1630\",");
                SQLText.Append("\"1631\",");

                SQLText.Append("\"1632\",");
                SQLText.Append("\"1633\",");

                SQLText.Append("\"1634\",");
                SQLText.Append("\"1635\",");

                SQLText.Append("\"1636\",");
                SQLText.Append("\"1637\",");

                SQLText.Append("\"1638\",");
                SQLText.Append("\"1639\",");

                SQLText.Append("\"1640\",");
                SQLText.Append("\"1641\",");

                SQLText.Append("\"1642\",");                //时钟定时器
                SQLText.Append("\"1643\",");                //信号源定时器
                // Several names are packed into one append here, and some of them also appear
                // earlier in the list. Each name counts as a separate position, so the values half
                // lists one parameter per name, repeats included, in this exact sequence.
                SQLText.Append("\"515\",\"513\",\"608\",\"609\",\"513\",\"1614\",\"1615\",\"514\",\"548\","); //信号源类型许可
                // This string continues the packed list from the previous line. It ends with a
                // comma because more names follow.
                SQLText.Append("\"549\",\"546\",\"1616\",\"1617\",\"547\",\"1618\",\"1619\",\"1562\",\"1563\",\"1564\",");//信号源(许可)配置
                // This line also ends with a comma because the extra columns on the next lines
                // follow it.
                SQLText.Append("\"1565\",\"1566\",\"1567\",\"1612\",\"1613\",khjlevelgain,priantfwthreshold,"); //信号源许可 CYJS增加信号源门限
                SQLText.Append("malwarestatus,"); //解密狗状态。
                // This is the last column group, so it has no trailing comma. The closing
                // parenthesis comes on the next line.
                SQLText.Append("fmfreqmark,keydemodtime,spectrumnum"); // 解调软件新增字段，分别为调频调制频偏和键控解调时间;1023 频谱分析参数个数
                SQLText.Append(")");
                // The opening parenthesis of the values clause is written here. The parameter half
                // below runs straight on from it.
                SQLText.Append(" values(");
            }
            // Each placeholder is CMany.c_PARA followed by a name. Callers must add a parameter
            // under exactly that combined name, or its value will not bind.
            SQLText.Append("" + CMany.c_PARA + "STATIONID" + ",");
            SQLText.Append("" + CMany.c_PARA + "DEVICETYPE" + ",");
            SQLText.Append("" + CMany.c_PARA + "DEVICECODE" + ",");
            SQLText.Append("" + CMany.c_PARA + "FREQPOINT" + ",");
            SQLText.Append("" + CMany.c_PARA + "TEMPPOINT" + ",");
            SQLText.Append("" + CMany.c_PARA + "ORILEVEL" + ",");
            SQLText.Append("" + CMany.c_PARA + "VOLTLEVEL" + ",");
            SQLText.Append("" + CMany.c_PARA + "DCIPOWER" + ",");
            SQLText.Append("" + CMany.c_PARA + "AKAGC" + ",");
            SQLText.Append("" + CMany.c_PARA + "HSMC" + ",");
            SQLText.Append("" + CMany.c_PARA + "HYSENSEWATCH" + ",");
            SQLText.Append("" + CMany.c_PARA + "LIMITOVRLOAD" + ",");
            SQLText.Append("" + CMany.c_PARA + "STAOVERLOAD" + ",");
            SQLText.Append("" + CMany.c_PARA + "VALVESTAUTS" + ",");
            SQLText.Append("" + CMany.c_PARA + "ATTEN" + ",");
            SQLText.Append("" + CMany.c_PARA + "INPHLEVELDIFF" + ",");
            SQLText.Append("" + CMany.c_PARA + "SAMPLEDIFF" + ",");
            SQLText.Append("" + CMany.c_PARA + "TEMPSENSEDIFF" + ",");
            SQLText.Append("" + CMany.c_PARA + "GAIN" + ",");
            // The placeholder names in this half are the keys callers bind by. They do not have to
            // match the column spelling above; what ties a placeholder to its column is its
            // position.
            SQLText.Append("" + CMany.c_PARA + "PAHSE" + ",");
            SQLText.Append("" + CMany.c_PARA + "RFOVERLOAD" + ",");
            SQLText.Append("" + CMany.c_PARA + "MIXOVERLOAD" + ",");
            SQLText.Append("" + CMany.c_PARA + "MIX2OVERLOAD" + ",");
            SQLText.Append("" + CMany.c_PARA + "IFOVERLOAD" + ",");
            SQLText.Append("" + CMany.c_PARA + "IF2OVERLOAD" + ",");
            SQLText.Append("" + CMany.c_PARA + "VIDEOOVERLOAD" + ",");
            SQLText.Append("" + CMany.c_PARA + "ZGOVERLOAD" + ",");
            SQLText.Append("" + CMany.c_PARA + "CALIBRMAGRFGAIN" + ",");
            SQLText.Append("" + CMany.c_PARA + "CALIBRPHASERFGAIN" + ",");
            SQLText.Append("" + CMany.c_PARA + "CALIBRMAGIFGAIN" + ",");
            SQLText.Append("" + CMany.c_PARA + "CALIBRPAHSEIFGAIN" + ",");
            SQLText.Append("" + CMany.c_PARA + "CALIBRMAGIF2GAIN" + ",");
            SQLText.Append("" + CMany.c_PARA + "CALIBRPAHSEIF2GAIN" + ",");
            SQLText.Append("" + CMany.c_PARA + "CALITEMPPHASE" + ",");
            SQLText.Append("" + CMany.c_PARA + "CONTRACTSWITCHSEL" + ",");
            SQLText.Append("" + CMany.c_PARA + "INMEDIAGAIN" + ",");
            SQLText.Append("" + CMany.c_PARA + "OUTMEDIAGAIN" + ",");
            SQLText.Append("" + CMany.c_PARA + "INSTASAFEUHF" + ",");
            SQLText.Append("" + CMany.c_PARA + "OUTSTASAFEUHF" + ",");
            SQLText.Append("" + CMany.c_PARA + "INPUTSAFEUHF" + ",");
            SQLText.Append("" + CMany.c_PARA + "POWEROUTPUTSAFEUHF" + ",");
            SQLText.Append("" + CMany.c_PARA + "OUTPUTLEVEL" + ",");
            SQLText.Append("" + CMany.c_PARA + "INPUTPOTIOMETERSAFEUHF" + ",");
            SQLText.Append("" + CMany.c_PARA + "POWERINPUTSAFEUHF" + ",");
            SQLText.Append("" + CMany.c_PARA + "DISTORTIONFEEDIN" + ",");
            SQLText.Append("" + CMany.c_PARA + "V03IF2DSFFILTER" + ",");
            SQLText.Append("" + CMany.c_PARA + "V03DIFFERENTIAL" + ",");
            SQLText.Append("" + CMany.c_PARA + "V03MAINDATA" + ",");
            SQLText.Append("" + CMany.c_PARA + "V03CALIBRIF" + ",");
            SQLText.Append("" + CMany.c_PARA + "FPGATEMPERATURE" + ",");

            SQLText.Append("" + CMany.c_PARA + "FSTGMAXSIG" + ",");
            SQLText.Append("" + CMany.c_PARA + "FSTGMAXPOS" + ",");
            SQLText.Append("" + CMany.c_PARA + "FSTGMINSIG" + ",");
            SQLText.Append("" + CMany.c_PARA + "FSTGMINPOS" + ",");
            SQLText.Append("" + CMany.c_PARA + "FSTGDSIGM" + ",");
            SQLText.Append("" + CMany.c_PARA + "FSTGDEL"+ "," );
            // This placeholder is the one that fills the 8279addr column. They line up by
            // position, not by name.
            SQLText.Append("" + CMany.c_PARA + "d02addr" + ",");             //主机恒流源参数
            SQLText.Append("" + CMany.c_PARA + "ABMAXZY" + ",");
            SQLText.Append("" + CMany.c_PARA + "ABREAL" + ",");
            SQLText.Append("" + CMany.c_PARA + "ABIMGN" + ",");
            SQLText.Append("" + CMany.c_PARA + "CDMAXZY" + ",");
            SQLText.Append("" + CMany.c_PARA + "CDREAL" + ",");
            SQLText.Append("" + CMany.c_PARA + "CDIMGN" + ",");


            SQLText.Append("" + CMany.c_PARA + "TESTSTATION" + ",");           //检测设备指标
            SQLText.Append("" + CMany.c_PARA + "CALISTATION" + ",");            //测试站设备指标

            // These placeholders match the digit-named columns one for one, in the same order.
            SQLText.Append("" + CMany.c_PARA + "1001" + ",");        //校准频率读取点1
            SQLText.Append("" + CMany.c_PARA + "1002" + ",");        //校准频率读取点2
            SQLText.Append("" + CMany.c_PARA + "1003" + ",");        //校准频率读取点3
            SQLText.Append("" + CMany.c_PARA + "1004" + ",");        //校准频率读取点4
            SQLText.Append("" + CMany.c_PARA + "1005" + ",");        //校准频率读取点5
            SQLText.Append("" + CMany.c_PARA + "1006" + ",");        //校准频率读取点6

            SQLText.Append("" + CMany.c_PARA + "H1001" + ",");        //校准频率读取点1
            SQLText.Append("" + CMany.c_PARA + "H1002" + ",");        //校准频率读取点2
            SQLText.Append("" + CMany.c_PARA + "H1003" + ",");        //校准频率读取点3
            SQLText.Append("" + CMany.c_PARA + "H1004" + ",");        //校准频率CYJS动态存储 第一个点类型 

            SQLText.Append("" + CMany.c_PARA + "H1005" + ",");        //校准频率CYJS动态存储 第二个点类型
            SQLText.Append("" + CMany.c_PARA + "H1006" + ",");        //校准频率CYJS动态存储 第三个点类型

            SQLText.Append("" + CMany.c_PARA + "S1001" + ",");        //校准频率CYJS 衰减值/通道 1
            SQLText.Append("" + CMany.c_PARA + "S1002" + ",");        //校准频率CYJS 衰减值/通道 2
            SQLText.Append("" + CMany.c_PARA + "S1003" + ",");        //校准频率CYJS 衰减值/通道 3
            SQLText.Append("" + CMany.c_PARA + "S1004" + ",");        //校准频率CYJS 衰减值/通道 4
            SQLText.Append("" + CMany.c_PARA + "S1005" + ",");        //校准频率CYJS 衰减值/通道 5

            // This block holds the 48 placeholders for s1006 through s1053. It keeps the same
            // six-groups-of-eight layout as the column list.
            SQLText.Append("" + CMany.c_PARA + "S1006" + ",");      //校准频率CYJS 校准低噪小信号动态存储 第一个点15边带低噪小信号  第一位代表类型 类型1是15边带
            SQLText.Append("" + CMany.c_PARA + "S1007" + ",");      //校准频率CYJS 校准25边带小信号 第一个点25边带低噪小信号  只能有一个类型 此处类型为2    
            SQLText.Append("" + CMany.c_PARA + "S1008" + ",");      //校准频率CYJS 校准大信号 第一个大信号 类型为1  只能有一个类型 类型为4
            SQLText.Append("" + CMany.c_PARA + "S1009" + ",");     //校准频率CYJS 校准小信号 第一个小信号 类型为3

            SQLText.Append("" + CMany.c_PARA + "S1010" + ",");     //校准频率CYJS 校准低噪小信号动态存储 第一个点25边带低噪小信号 
            SQLText.Append("" + CMany.c_PARA + "S1011" + ",");     //校准频率CYJS 校准25边带小信号 第一个点25边带低噪小信号 
            SQLText.Append("" + CMany.c_PARA + "S1012" + ",");     //校准频率CYJS 校准大信号 第一个大信号
            SQLText.Append("" + CMany.c_PARA + "S1013" + ",");     //校准频率CYJS 校准小信号 第一个小信号

            SQLText.Append("" + CMany.c_PARA + "S1014" + ",");      //校准频率CYJS 校准低噪小信号动态存储 第二个点15边带低噪小信号  第一位代表类型 类型1是15边带
            SQLText.Append("" + CMany.c_PARA + "S1015" + ",");      //校准频率CYJS 校准25边带小信号 第二个点25边带低噪小信号  只能有一个类型 此处类型为2    
            SQLText.Append("" + CMany.c_PARA + "S1016" + ",");      //校准频率CYJS 校准大信号 第二个大信号 类型为1  只能有一个类型 类型为4
            SQLText.Append("" + CMany.c_PARA + "S1017" + ",");     //校准频率CYJS 校准小信号 第二个小信号 类型为3

            SQLText.Append("" + CMany.c_PARA + "S1018" + ",");     //校准频率CYJS 校准低噪小信号动态存储 第二个点25边带低噪小信号 
            SQLText.Append("" + CMany.c_PARA + "S1019" + ",");     //校准频率CYJS 校准25边带小信号 第二个点25边带低噪小信号 
            SQLText.Append("" + CMany.c_PARA + "S1020" + ",");     //校准频率CYJS 校准大信号 第二个大信号
            SQLText.Append("" + CMany.c_PARA + "S1021" + ",");     //校准频率CYJS 校准小信号 第二个小信号

            SQLText.Append("" + CMany.c_PARA + "S1022" + ",");      //校准频率CYJS 校准低噪小信号动态存储 第三个点15边带低噪小信号  第一位代表类型 类型1是15边带
            SQLText.Append("" + CMany.c_PARA + "S1023" + ",");      //校准频率CYJS 校准25边带小信号 第三个点25边带低噪小信号  只能有一个类型 此处类型为2    
            SQLText.Append("" + CMany.c_PARA + "S1024" + ",");      //校准频率CYJS 校准大信号 第三个大信号 类型为1  只能有一个类型 类型为4
            SQLText.Append("" + CMany.c_PARA + "S1025" + ",");     //校准频率CYJS 校准小信号 第三个小信号 类型为3

            SQLText.Append("" + CMany.c_PARA + "S1026" + ",");     //校准频率CYJS 校准低噪小信号动态存储 第三个点25边带低噪小信号 
            SQLText.Append("" + CMany.c_PARA + "S1027" + ",");     //校准频率CYJS 校准25边带小信号 第三个点25边带低噪小信号 
            SQLText.Append("" + CMany.c_PARA + "S1028" + ",");     //校准频率CYJS 校准大信号 第三个大信号
            SQLText.Append("" + CMany.c_PARA + "S1029" + ",");     //校准频率CYJS 校准小信号 第三个小信号

            SQLText.Append("" + CMany.c_PARA + "S1030" + ",");      //校准频率CYJS 校准低噪小信号动态存储 第四个点15边带低噪小信号  第一位代表类型 类型1是15边带
            SQLText.Append("" + CMany.c_PARA + "S1031" + ",");      //校准频率CYJS 校准25边带小信号 第四个点25边带低噪小信号  只能有一个类型 此处类型为2    
            SQLText.Append("" + CMany.c_PARA + "S1032" + ",");      //校准频率CYJS 校准大信号 第四个大信号 类型为1  只能有一个类型 类型为4
            SQLText.Append("" + CMany.c_PARA + "S1033" + ",");     //校准频率CYJS 校准小信号 第四个小信号 类型为3

            SQLText.Append("" + CMany.c_PARA + "S1034" + ",");     //校准频率CYJS 校准低噪小信号动态存储 第四个点25边带低噪小信号 
            SQLText.Append("" + CMany.c_PARA + "S1035" + ",");     //校准频率CYJS 校准25边带小信号 第四个点25边带低噪小信号 
            SQLText.Append("" + CMany.c_PARA + "S1036" + ",");     //校准频率CYJS 校准大信号 第四个大信号
            SQLText.Append("" + CMany.c_PARA + "S1037" + ",");     //校准频率CYJS 校准小信号 第四个小信号

            SQLText.Append("" + CMany.c_PARA + "S1038" + ",");      //校准频率CYJS 校准低噪小信号动态存储 第五个点15边带低噪小信号  第一位代表类型 类型1是15边带
            SQLText.Append("" + CMany.c_PARA + "S1039" + ",");      //校准频率CYJS 校准25边带小信号 第五个点25边带低噪小信号  只能有一个类型 此处类型为2    
            SQLText.Append("" + CMany.c_PARA + "S1040" + ",");      //校准频率CYJS 校准大信号 第五个大信号 类型为1  只能有一个类型 类型为4
            SQLText.Append("" + CMany.c_PARA + "S1041" + ",");     //校准频率CYJS 校准小信号 第五个小信号 类型为3

            SQLText.Append("" + CMany.c_PARA + "S1042" + ",");     //校准频率CYJS 校准低噪小信号动态存储 第五个点25边带低噪小信号 
            SQLText.Append("" + CMany.c_PARA + "S1043" + ",");     //校准频率CYJS 校准25边带小信号 第五个点25边带低噪小信号 
            SQLText.Append("" + CMany.c_PARA + "S1044" + ",");     //校准频率CYJS 校准大信号 第五个大信号
            SQLText.Append("" + CMany.c_PARA + "S1045" + ",");     //校准频率CYJS 校准小信号 第五个小信号

            SQLText.Append("" + CMany.c_PARA + "S1046" + ",");      //校准频率CYJS 校准低噪小信号动态存储 第六个点15边带低噪小信号  第一位代表类型 类型1是15边带
            SQLText.Append("" + CMany.c_PARA + "S1047" + ",");      //校准频率CYJS 校准25边带小信号 第六个点25边带低噪小信号  只能有一个类型 此处类型为2    
            SQLText.Append("" + CMany.c_PARA + "S1048" + ",");      //校准频率CYJS 校准大信号 第六个大信号 类型为1  只能有一个类型 类型为4
            SQLText.Append("" + CMany.c_PARA + "S1049" + ",");     //校准频率CYJS 校准小信号 第六个小信号 类型为3

            SQLText.Append("" + CMany.c_PARA + "S1050" + ",");     //校准频率CYJS 校准低噪小信号动态存储 第六个点25边带低噪小信号 
            SQLText.Append("" + CMany.c_PARA + "S1051" + ",");     //校准频率CYJS 校准25边带小信号 第六个点25边带低噪小信号 
            SQLText.Append("" + CMany.c_PARA + "S1052" + ",");     //校准频率CYJS 校准大信号 第六个大信号
            SQLText.Append("" + CMany.c_PARA + "S1053" + ",");     //校准频率CYJS 校准小信号 第六个小信号
            // These placeholders follow the pairs after the s-block in the column list, starting
            // with 515 and then the magnl/phase pairs. The column list requires each magnl entry
            // to stay directly before its phase partner.
            SQLText.Append("" + CMany.c_PARA + "515" + ",");
            SQLText.Append("" + CMany.c_PARA + "magnl_livegainadj" + ",");
            SQLText.Append("" + CMany.c_PARA + "phase_livegainadj" + ",");
            SQLText.Append("" + CMany.c_PARA + "magnl_movegainadj" + ",");
            SQLText.Append("" + CMany.c_PARA + "phase_movegainadj" + ",");
            SQLText.Append("" + CMany.c_PARA + "608" + ",");
            SQLText.Append("" + CMany.c_PARA + "609" + ",");
            SQLText.Append("" + CMany.c_PARA + "1614" + ",");
            SQLText.Append("" + CMany.c_PARA + "1615" + ",");
            SQLText.Append("" + CMany.c_PARA + "1616" + ",");
            SQLText.Append("" + CMany.c_PARA + "1617" + ",");
            SQLText.Append("" + CMany.c_PARA + "1618" + ",");
            SQLText.Append("" + CMany.c_PARA + "1619" + ",");
            SQLText.Append("" + CMany.c_PARA + "1620" + ",");
            SQLText.Append("" + CMany.c_PARA + "1621" + ",");
            SQLText.Append("" + CMany.c_PARA + "1622" + ",");
            SQLText.Append("" + CMany.c_PARA + "1623" + ",");
            SQLText.Append("" + CMany.c_PARA + "1624" + ",");
            SQLText.Append("" + CMany.c_PARA + "1625" + ",");
            SQLText.Append("" + CMany.c_PARA + "1626" + ",");
            SQLText.Append("" + CMany.c_PARA + "1627" + ",");
            SQLText.Append("" + CMany.c_PARA + "1628" + ",");
            SQLText.Append("" + CMany.c_PARA + "1629" + ",");
            SQLText.Append("" + CMany.c_PARA + "1630" + ",");
            SQLText.Append("" + CMany.c_PARA + "1631" + ",");
            SQLText.Append("" + CMany.c_PARA + "1632" + ",");
            SQLText.Append("" + CMany.c_PARA + "1633" + ",");
            SQLText.Append("" + CMany.c_PARA + "1634" + ",");
            SQLText.Append("" + CMany.c_PARA + "1635" + ",");
            SQLText.Append("" + CMany.c_PARA + "1636" + ",");
            SQLText.Append("" + CMany.c_PARA + "1637" + ",");
            SQLText.Append("" + CMany.c_PARA + "1638" + ",");
            SQLText.Append("" + CMany.c_PARA + "1639" + ",");
            SQLText.Append("" + CMany.c_PARA + "1640" + ",");
            SQLText.Append("" + CMany.c_PARA + "1641" + ",");
            SQLText.Append("" + CMany.c_PARA + "1642" + ",");               //时钟定时器
            SQLText.Append("" + CMany.c_PARA + "1643" + ",");               //信号源定时器
            // From here the placeholders mirror the packed column string one name at a time.
            // Repeated names such as 513 and 1614 appear again at the same positions they hold in
            // that string.
            SQLText.Append("" + CMany.c_PARA + "515,");
            SQLText.Append("" + CMany.c_PARA + "513,");
            SQLText.Append("" + CMany.c_PARA + "608,");
            SQLText.Append("" + CMany.c_PARA + "609,");
            SQLText.Append("" + CMany.c_PARA + "513,");
            SQLText.Append("" + CMany.c_PARA + "1614,");
            SQLText.Append("" + CMany.c_PARA + "1615,");
            SQLText.Append("" + CMany.c_PARA + "514,");
            SQLText.Append("" + CMany.c_PARA + "548,");
            SQLText.Append("" + CMany.c_PARA + "549,");
            SQLText.Append("" + CMany.c_PARA + "546,");                             //校准许可电平增益
            SQLText.Append("" + CMany.c_PARA + "1616,");
            SQLText.Append("" + CMany.c_PARA + "1617,");
            SQLText.Append("" + CMany.c_PARA + "547,");
            SQLText.Append("" + CMany.c_PARA + "1618,");
            SQLText.Append("" + CMany.c_PARA + "1619,");
            SQLText.Append("" + CMany.c_PARA + "1562,");
            SQLText.Append("" + CMany.c_PARA + "1563,");
            SQLText.Append("" + CMany.c_PARA + "1564,");
            SQLText.Append("" + CMany.c_PARA + "1565,");
            SQLText.Append("" + CMany.c_PARA + "1566,");
            SQLText.Append("" + CMany.c_PARA + "1567,");
            SQLText.Append("" + CMany.c_PARA + "1612,");
            SQLText.Append("" + CMany.c_PARA + "1613,");
            SQLText.Append("" + CMany.c_PARA + "khjlevelgain,");                    //信号源(许可)配置
            SQLText.Append("" + CMany.c_PARA + "priantfwthreshold,");               //信号源许可 增加信号源门限
            SQLText.Append("" + CMany.c_PARA + "malwarestatus,"); //解密狗状态 
            SQLText.Append("" + CMany.c_PARA + "fmfreqmark,");
            SQLText.Append("" + CMany.c_PARA + "keydemodtime,");
            // This is the last placeholder, so it has no trailing comma. The total number of
            // placeholders must equal the number of columns.
            SQLText.Append("" + CMany.c_PARA + "spectrumnum");

            // This closes the values clause opened after the column list.
            SQLText.Append(")");

            // The command is only created and attached to the caller's connection. Nothing here
            // opens the connection, adds parameters or runs the command, so callers must do all
            // three and dispose of the command when finished.
            DbCommand aOraComm = new SQLiteCommand();
            aOraComm.Connection = aConn;
            aOraComm.CommandText = SQLText.ToString();
            return aOraComm;
        }
        #endregion
    }
}
