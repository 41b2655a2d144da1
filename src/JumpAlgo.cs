/*
 * Detects jumps in recorded joint trajectories and measures them, either as the rise of the
 * vertical coordinate or as the travel along a horizontal one. A CSV file is read into per-joint
 * lists of timestamped X/Y/Z positions, one coordinate is taken from them as a series, and each
 * sample of the series gets a five-point least-squares slope. Runs of samples whose slope passes a
 * start threshold, that are long enough and hold at least one steep sample, mark candidate jumps.
 * For the feet, a candidate also needs a matching run on the other foot that starts inside the
 * first one. Each candidate's bounds are widened, a peak is located, and a score is kept only if
 * it reaches the configured minimum. The only state is the configuration given at construction,
 * which every step reads.
 */
using CYTELOR.Detection.Jump.Algo.ENums;
using CYTELOR.Detection.Jump.Algo.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace CYTELOR.Detection.Jump.Algo
{
    /// <summary>
    /// Apart from the configuration set in the constructor, an instance keeps no state between
    /// calls. Every analysis method builds its own arrays and result list, so one instance can
    /// analyse several files or record lists in turn.
    /// </summary>
    public class JumpAlgo
    {
        #region 常量定义

        /// <summary>
        /// Origin for the Time column. The parsed integer is added to this value as ticks
        /// (100-nanosecond units), so a cell holding the tick count of a DateTime gives back that
        /// instant. A negative tick value would fall before the minimum date, and AddTicks then
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        private static readonly DateTime __time_stamp_begin = DateTime.MinValue;



        /// <summary>
        /// csv 文件列分隔符
        /// </summary>
        private static readonly string __csv_file_column_delimiter = ",";

        /// <summary>
        /// 时间列名
        /// </summary>
        private static readonly string __csv_file_datetime_columnName = "Time";

        /// <summary>
        /// X 轴列格式
        /// </summary>
        private static readonly string __csv_file_axis_x_column_format = "{0}_X";

        /// <summary>
        /// Y 轴列格式
        /// </summary>
        private static readonly string __csv_file_axis_y_column_format = "{0}_Y";

        /// <summary>
        /// Z 轴列格式
        /// </summary>
        private static readonly string __csv_file_axis_z_column_format = "{0}_Z";

        #endregion

        #region 构造函数定义

        /// <summary>
        /// 默认构造函数
        /// </summary>
        /// <param name="jumpAlgoConfig">分析参数 : 可以直接传递 null ，将使用默认参数分析</param>
        public JumpAlgo(JumpAlgoConfig jumpAlgoConfig = null)
        {
            // A null argument falls back to JumpAlgoConfig.DefaultJumpAlgoConfig, so callers may
            // omit it. Every threshold used later is read through this field.
            this._jumpAlgoConfig = jumpAlgoConfig ?? JumpAlgoConfig.DefaultJumpAlgoConfig;
        }

        #endregion


        #region 属性定义

        /// <summary>
        /// Assigned only in the constructor. The slope start, slope minimum, minimum run length and
        /// minimum score, for both the height and the length analyses, are read from it at each
        /// comparison rather than cached.
        /// </summary>
        private JumpAlgoConfig _jumpAlgoConfig;

        /// <summary>
        /// 分析参数
        /// </summary>
        public JumpAlgoConfig JumpAlgoConfig
        {
            // The property has no setter, so the configuration object an instance uses cannot be
            // replaced after construction.
            get { return _jumpAlgoConfig; }
        }

        #endregion

        #region 私有函数 ： 公用方法成员


        /// <summary>
        /// 计算一组数据的 斜率
        /// </summary>
        /// <param name="values">浮点数列表</param>
        /// <returns>浮点数值</returns>
        private double CalculateSlope(List<double> values)
        {
            // Ordinary least-squares slope of the values against the positions 1..n, computed as
            // (n·Σxy − Σx·Σy) / (n·Σx² − (Σx)²). For the five-point windows used here Σx = 15 and
            // Σx² = 55, so the denominator is 5·55 − 225 = 50. Values 0, 1, 2, 3, 4 give Σxy = 40
            // and Σy = 10, so the numerator is 200 − 150 = 50 and the slope is 1. The slope is in
            // value per sample, not per second, because timestamps are never used.
            int count = values.Count;
            var xs = new double[count];
            var ys = new double[count];

            for (int i = 0; i < count; i++)
            {
                // The x positions start at 1. Shifting x by a constant leaves the slope unchanged,
                // so only the equal spacing matters.
                xs[i] = i + 1;
            }
            for (int i = 0; i < count; i++)
            {
                ys[i] = values[i];
            }
            double x, xx, y, xy, denominator;
            x = xx = y = xy = default(double);
            for (int i = 0; i < count; i++)
            {
                xy += xs[i] * ys[i];
                x += xs[i];
                y += ys[i];
                xx += Math.Pow(xs[i], 2);
            }
            var numerator = count * xy - x * y;
            denominator = count * xx - Math.Pow(x, 2);

            // The denominator is zero only when count is 0 or 1; for count 1 it is 1·1 − 1² = 0.
            // Such input returns a slope of 0 instead of dividing.
            if (denominator != 0)
            {
                return numerator / denominator;
            }
            return default(double);
        }


        /// <summary>
        /// 准备 跳跃的斜率数据
        /// </summary>
        /// <param name="orginalDataValues"></param>
        /// <param name="count"></param>
        /// <param name="orginalValues"></param>
        /// <param name="orginalSlopeValues"></param>
        private void PrepareJumpOrginalDataValues(List<double> orginalDataValues, int count, out double[] orginalValues, out double[] orginalSlopeValues)
        {
            // count may exceed the list length when two lists of different size are prepared
            // together. CopyTo fills the front of the array and the tail keeps 0.0. A count
            // smaller than the list would make CopyTo throw, so every caller passes at least the
            // list length.
            orginalValues = new double[count];
            orginalSlopeValues = new double[count];
            orginalDataValues.CopyTo(orginalValues);
            for (int i = 0; i < count; i++)
            {
                // The first two and last two samples lack a full five-sample window, so their
                // slope is 0. They pass a start threshold only if it is zero or below. A series
                // shorter than five samples therefore has slope 0 everywhere.
                if (i < 2 || i >= count - 2)
                {
                    orginalSlopeValues[i] = default(double);
                }
                else
                {
                    var x1 = orginalValues[i - 2];
                    var x2 = orginalValues[i - 1];
                    var x3 = orginalValues[i];
                    var x4 = orginalValues[i + 1];
                    var x5 = orginalValues[i + 2];
                    // The window is centred: the slope at i uses samples i−2 through i+2. A single
                    // step between samples k−1 and k therefore shows up in the slopes at k−2, k−1,
                    // k and k+1, which is why the later steps pad their searches by two samples.
                    orginalSlopeValues[i] = this.CalculateSlope(new List<double>() { x1, x2, x3, x4, x5 });
                }
            }
        }



        #endregion

        #region CSV 文件分析相关

        /// <summary>
        /// 找出 表头中的时间的列的列下标索引
        /// </summary>
        /// <param name="header"></param>
        /// <returns></returns>
        private int FindTimeColumnIndex(string header)
        {

            // A null or empty header throws. Otherwise the first column whose name equals "Time",
            // ignoring case, wins, and -1 means it is absent. Names are compared exactly as split,
            // so surrounding spaces or quotes keep a column from matching.
            if (string.IsNullOrEmpty(header))
            {
                throw new ArgumentNullException(nameof(header));
            }

            // StringSplitOptions.None keeps empty entries, so header indexes line up with the
            // cells of data rows that are split the same way.
            var columnNames = header.Split(new string[] { __csv_file_column_delimiter }, StringSplitOptions.None);

            if (columnNames != null)
            {
                for (int i = 0; i < columnNames.Length; i++)
                {
                    if (string.Compare(__csv_file_datetime_columnName, columnNames[i], true) == 0)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// 在 表头中寻找 指定列
        /// </summary>
        /// <param name="header">表头</param>
        /// <param name="keyJoints">关键点和关键轴</param>
        /// <param name="keyJointAxisColumnIndexes">关键点在表头中和（X，Y，Z）分别对应的表头列下标</param>
        private void MapAxisColumnIndex(string header, Dictionary<string, List<Axis>> keyJoints, out Dictionary<string, List<int>> keyJointAxisColumnIndexes)
        {
            // For each joint, its indexes are stored in the order its axes are listed, and
            // CollectJointRecords fills FramePosition in that same order. The analysis methods
            // read FramePosition[0], [1] and [2] as X, Y and Z only because they list the axes in
            // the order X, Y, Z.
            if (header == null)
            {
                throw new ArgumentNullException(nameof(header));
            }
            if (keyJoints == null)
            {
                throw new ArgumentNullException(nameof(keyJoints));
            }

            keyJointAxisColumnIndexes = null;
            var columnNames = header.Split(new string[] { __csv_file_column_delimiter }, StringSplitOptions.None);
            if (columnNames != null)
            {
                keyJointAxisColumnIndexes = new Dictionary<string, List<int>>();
                foreach (var keyJoint in keyJoints.Keys)
                {
                    var columnIndexes = new List<int>();
                    foreach (var axis in keyJoints[keyJoint])
                    {
                        string columnNameFormat = null;
                        switch (axis)
                        {
                            case Axis.X:
                                columnNameFormat = __csv_file_axis_x_column_format;
                                break;
                            case Axis.Y:
                                columnNameFormat = __csv_file_axis_y_column_format;
                                break;
                            case Axis.Z:
                                columnNameFormat = __csv_file_axis_z_column_format;
                                break;
                        }
                        //找出对应关键点的轴在表头中的列名
                        var columnName = string.Format(columnNameFormat, keyJoint);

                        //找出 列名在表头(列数组) 中的列坐标
                        var columnIndex = -1;
                        // The column name is built from the joint key and the axis format; for
                        // example, joint FootLeft with Axis.Y gives FootLeft_Y. Matching ignores
                        // case, and when the header holds the name twice, the first column is
                        // used.
                        for (int i = 0; i < columnNames.Length; i++)
                        {
                            if (string.Compare(columnNames[i], columnName, true) == 0)
                            {
                                columnIndex = i;
                                break;
                            }
                        }
                        if (columnIndex >= 0)
                        {
                            columnIndexes.Add(columnIndex);
                        }
                        else
                        {
                            // One missing column aborts the whole mapping with ArgumentException,
                            // so the caller never receives a partial dictionary.
                            throw new ArgumentException(string.Format("列: {0}, 在文件中不存在", columnName));
                        }
                    }
                    // Adding a joint key twice would throw. Here the keys come from another
                    // dictionary, so each is unique.
                    keyJointAxisColumnIndexes.Add(keyJoint, columnIndexes);
                }
            }
        }


        /// <summary>
        /// 收集记录
        /// </summary>
        /// <param name="csvFileName">包含需要分析的数据的 CSV 文件</param>
        /// <param name="keyJoints">关键点和关键轴</param>
        /// <param name="jointRecordInfos">关键点于记录中对应编号的记录信息</param>
        private void CollectJointRecords(string csvFileName, Dictionary<string, List<Axis>> keyJoints, out Dictionary<string, List<JointRecordInfo>> jointRecordInfos)
        {
            // Reads the whole file, maps the Time column and the requested joint-axis columns from
            // the header, then turns each usable data row into one JointRecordInfo per joint. The
            // lists come out in file order, and all of them have the same length.
            if (string.IsNullOrEmpty(csvFileName))
            {
                throw new ArgumentNullException(nameof(csvFileName));
            }
            if (keyJoints == null)
            {
                throw new ArgumentNullException(nameof(keyJoints));
            }

            jointRecordInfos = null;
            // The whole file is read into memory at once and decoded as UTF-8.
            var lines = File.ReadAllLines(csvFileName, Encoding.UTF8);
            // Only an empty file is rejected here. A file holding only a header passes and yields
            // an empty record list for every joint, which the analysis methods turn into an empty
            // result.
            if (lines == null || lines.Length == 0)
            {
                throw new ArgumentException(string.Format("在 csv 文件 : {0}, 内容格式有误", csvFileName, __csv_file_datetime_columnName));
            }

            // The first line is always taken as the header; data rows start at the second line.
            var header = lines[0];
            //找出 表头中的 时间列下标
            int columeIndexOfTime = FindTimeColumnIndex(header);
            // The time column is required even though the analysis uses only the sample order, not
            // the timestamps.
            if (columeIndexOfTime < 0)
            {
                throw new ArgumentException(string.Format("在 csv 文件 : {0}, 未找到 {1} 列", csvFileName, __csv_file_datetime_columnName));
            }


            //关键点对应的轴在csv表头中的对应的列编号
            Dictionary<string, List<int>> keyJointAxisColumnIndexes = null;
            //找出关键点设置的轴在表头中的列号
            MapAxisColumnIndex(header, keyJoints, out keyJointAxisColumnIndexes);


            if (keyJointAxisColumnIndexes != null)
            {
                // Every joint gets an empty list up front, so each requested key is present even
                // when no row parses.
                jointRecordInfos = new Dictionary<string, List<JointRecordInfo>>();
                foreach (var key in keyJointAxisColumnIndexes.Keys)
                {
                    jointRecordInfos.Add(key, new List<JointRecordInfo>());
                }

                //以第 2 个字符串作为起始
                for (int l = 1; l < lines.Length; l++)
                {
                    string line = lines[l];
                    // Blank lines are skipped without affecting the other rows.
                    if (!string.IsNullOrEmpty(line))
                    {
                        var columes = line.Split(new string[] { __csv_file_column_delimiter }, StringSplitOptions.None);
                        var timeTick = default(long);
                        // A row whose Time cell is missing or is not an integer is dropped for
                        // every joint at once. All joint lists therefore keep the same length, and
                        // index i refers to the same row in each of them.
                        if (columes != null && columeIndexOfTime < columes.Length && long.TryParse(columes[columeIndexOfTime], out timeTick))
                        {
                            //时间戳
                            var timeStamp = __time_stamp_begin.AddTicks(timeTick);

                            foreach (var key in keyJointAxisColumnIndexes.Keys)
                            {
                                var columnIndexes = keyJointAxisColumnIndexes[key];
                                // One slot per mapped axis, in the axis order of the request. With
                                // three axes, index 0 is X, 1 is Y and 2 is Z.
                                var framePositions = new double[columnIndexes.Count];
                                for (int i = 0; i < columnIndexes.Count; i++)
                                {
                                    var columnIndex = columnIndexes[i];
                                    var posVal = default(double);
                                    // A missing or non-numeric coordinate cell leaves 0.0 in that
                                    // slot instead of dropping the row. This keeps the joint
                                    // series aligned, but it puts a zero into the trajectory.
                                    // double.TryParse follows the current culture, so that setting
                                    // decides which decimal separator is accepted.
                                    if (0 <= columnIndex && columnIndex < columes.Length && double.TryParse(columes[columnIndex], out posVal))
                                    {
                                        framePositions[i] = posVal;
                                    }
                                }

                                // Each accepted row adds exactly one record per joint, and the
                                // analysis treats the position in the list as the sample index.
                                jointRecordInfos[key].Add(new JointRecordInfo(timeStamp, framePositions));
                            }
                        }
                    }
                }
            }
        }


        #endregion

        #region 高度分析，核心部分


        /// <summary>
        /// 分析高度数据
        /// </summary>
        /// <param name="csvFileName">要分析的CSV文件</param>
        /// <param name="jumpHighFootInfos">分析到的高度结果（可能会为 null） </param>
        public void AnalyseJumpHighData(string csvFileName, out List<JumpHighFootInfo> jumpHighFootInfos)
        {
            // Starts as null. A file or header problem surfaces as an exception from
            // CollectJointRecords rather than as a null result.
            jumpHighFootInfos = null;
            var footLeftKey = "FootLeft";
            var footRightKey = "FootRight";
            // Both feet request X, Y and Z, so all six columns must exist in the header. The list
            // overload reads FramePosition[1], which is therefore the Y column.
            var keyJoints = new Dictionary<string, List<Axis>>()
            {
                { footLeftKey,  new List<Axis>(){ Axis.X, Axis.Y, Axis.Z } },
                { footRightKey,  new List<Axis>(){ Axis.X, Axis.Y, Axis.Z } },
            };
            Dictionary<string, List<JointRecordInfo>> jointRecordInfos = null;
            CollectJointRecords(csvFileName, keyJoints, out jointRecordInfos);
            if (jointRecordInfos != null)
            {
                if (jointRecordInfos.ContainsKey(footLeftKey) && jointRecordInfos.ContainsKey(footRightKey))
                {
                    var footLeftRecordInfos = jointRecordInfos[footLeftKey];
                    var footRightRecordInfos = jointRecordInfos[footRightKey];
                    // Resolves to the two-foot list overload below, through the out type
                    // List<JumpHighFootInfo>.
                    AnalyseJumpHighData(footLeftRecordInfos, footRightRecordInfos, out jumpHighFootInfos);
                }
            }
        }


        /// <summary>
        /// 分析脊椎基部的数据
        /// </summary>
        /// <param name="csvFileName">要分析的CSV文件</param>
        /// <param name="jumpHighSpineBaseInfos">分析到的高度脊椎基部的结果（可能会为 null） </param>
        public void AnalyseJumpHighData(string csvFileName, out List<JumpHighSpineBaseInfo> jumpHighSpineBaseInfos)
        {
            // Same flow as the foot overload, but for the single SpineBase joint. The three
            // SpineBase axis columns must all be present.
            jumpHighSpineBaseInfos = null;
            var spineBaseKey = "SpineBase";
            var keyJoints = new Dictionary<string, List<Axis>>()
            {
                { spineBaseKey,  new List<Axis>(){ Axis.X, Axis.Y, Axis.Z } },
            };
            Dictionary<string, List<JointRecordInfo>> jointRecordInfos = null;
            CollectJointRecords(csvFileName, keyJoints, out jointRecordInfos);
            if (jointRecordInfos != null)
            {
                if (jointRecordInfos.ContainsKey(spineBaseKey))
                {
                    var spineBaseRecordInfos = jointRecordInfos[spineBaseKey];
                    // Resolves to the single-joint list overload, through the out type
                    // List<JumpHighSpineBaseInfo>.
                    AnalyseJumpHighData(spineBaseRecordInfos, out jumpHighSpineBaseInfos);
                }
            }
        }


        /// <summary>
        /// 分析脊椎基部的数据
        /// </summary>
        /// <param name="spineBaseRecordInfos">脊椎基部的记录数据</param>
        /// <param name="jumpHighSpineBaseInfos">分析到的高度脊椎基部的结果（可能会为 null） </param>
        public void AnalyseJumpHighData(List<JointRecordInfo> spineBaseRecordInfos, out List<JumpHighSpineBaseInfo> jumpHighSpineBaseInfos)
        {
            // Unlike the CSV overloads, this method always returns a list, which is empty when no
            // jump qualifies. Only FramePosition[1] of each record is used, so a record with fewer
            // than two positions throws. A null argument throws in Select.
            jumpHighSpineBaseInfos = new List<JumpHighSpineBaseInfo>();
            var spineBaseValues = spineBaseRecordInfos.Select(x => x.FramePosition[1]).ToList();

            double[] originalValues;
            double[] originalSlopeValues;
            var count = spineBaseValues.Count;
            // count equals the list length here, so no zero padding takes place.
            this.PrepareJumpOrginalDataValues(spineBaseValues, count, out originalValues, out originalSlopeValues);

            //遍历计算 斜率大于起始跳跃值 的区域 ，认为跳跃中
            var pos = 0;
            // Finds a maximal run of samples whose slope is at or above the start threshold, tests
            // the run, then resumes after it. Example with a start threshold of 0.02, a minimum
            // count of 3 and a minimum slope of 0.05: slopes 0, 0, 0.03, 0.06, 0.04, 0.01 give a
            // run over 2..4. Its length is 3 and 0.06 ≥ 0.05, so indexes 2 and 4 go to the score
            // step and scanning resumes at 5.
            while (pos < count)
            {
                //符合 起始跳跃的值 
                if (originalSlopeValues[pos] >= this.JumpAlgoConfig.JumpHighSlopeStartRequirementValue)
                {
                    var end = pos;
                    var start = pos;
                    // Finds the last index of the run that meets the start threshold. If the run
                    // reaches the end of the data, no break happens and end stays at pos, so the
                    // run is counted as one sample long.
                    for (int i = pos + 1; i < count; i++)
                    {
                        if (originalSlopeValues[i] < this.JumpAlgoConfig.JumpHighSlopeStartRequirementValue)
                        {
                            end = i - 1;
                            break;
                        }
                    }
                    //上述循环，end 保存了连续符合起始跳跃值的区域的结束位置

                    //符合 连续个数要求
                    if (end - start + 1 >= this.JumpAlgoConfig.JumpHighSeriesMinAcceleratorCount)
                    {
                        // The minimum slope is tested on any one sample, so a run with a single
                        // steep sample among shallow ones passes.
                        bool got = false;
                        for (int i = start; i <= end; i++)
                        {
                            //区域中至少有一个值达到最小斜率要求以确保是有力的跳跃，否则可能是扭动
                            if (originalSlopeValues[i] >= this.JumpAlgoConfig.JumpHighSlopeMinRequirementValue)
                            {
                                got = true;
                                break;
                            }
                        }
                        if (got)
                        {
                            JumpHighSpineBaseInfo jumpHighSpineBaseInfo = null;
                            // start and end are passed by value. The widening done in the score
                            // step does not change the pos update below.
                            if (this.CalculateOnceJumpedHighScore(count, originalValues, originalSlopeValues, start, end, out jumpHighSpineBaseInfo))
                            {
                                if (jumpHighSpineBaseInfo != null)
                                {
                                    jumpHighSpineBaseInfos.Add(jumpHighSpineBaseInfo);
                                }
                            }
                        }
                    }
                    // With the pos++ that follows, scanning restarts at end+1, the first sample
                    // below the threshold. The exception is a run that reaches the data end: end
                    // then equals pos, the next pass starts one sample later inside the same run,
                    // and that remainder can be scored again.
                    pos = end;
                }
                pos++;
            }
        }

        /// <summary>
        /// 分析高度数据
        /// </summary>
        /// <param name="footLeftRecordInfos">左脚记录</param>
        /// <param name="footRightRecordInfos">右脚记录</param>
        /// <param name="jumpHighInfos">分析到的高度结果（可能会为 null） </param>
        public void AnalyseJumpHighData(List<JointRecordInfo> footLeftRecordInfos, List<JointRecordInfo> footRightRecordInfos, out List<JumpHighFootInfo> jumpHighInfos)
        {
            // Scans the left and right Y series together. A jump needs a qualifying left run and a
            // qualifying right run that starts inside it. The result list is never null; a null
            // argument throws in Select.
            jumpHighInfos = new List<JumpHighFootInfo>();

            var footLeftValues = footLeftRecordInfos.Select(x => x.FramePosition[1]).ToList();
            var footRightValues = footRightRecordInfos.Select(x => x.FramePosition[1]).ToList();


            double[] footLeftOriginalValues, footRightOriginalValues;
            double[] footLeftOriginalSlopeValues, footRightOriginalSlopeValues;
            // count is the length of the longer list. Lists from CollectJointRecords always have
            // equal length. For lists of unequal length, the shorter series is zero-padded by
            // PrepareJumpOrginalDataValues, and those zeros enter the slopes near its end.
            var count = Math.Max(footLeftValues.Count, footRightValues.Count);
            this.PrepareJumpOrginalDataValues(footLeftValues, count, out footLeftOriginalValues, out footLeftOriginalSlopeValues);
            this.PrepareJumpOrginalDataValues(footRightValues, count, out footRightOriginalValues, out footRightOriginalSlopeValues);


            //遍历计算 斜率大于起始跳跃值 的区域 ，认为跳跃中
            var pos = 0;
            while (pos < count)
            {
                //符合 起始跳跃的值 
                if (footLeftOriginalSlopeValues[pos] >= this.JumpAlgoConfig.JumpHighSlopeStartRequirementValue)
                {
                    // The left run is found exactly as in the spine scan. Right runs are then
                    // searched only at sample positions inside it.
                    var endL = pos;
                    var startL = pos;
                    // Same run search as for the spine base. A run that reaches the end of the
                    // data leaves endL at pos.
                    for (int i = pos + 1; i < count; i++)
                    {
                        if (footLeftOriginalSlopeValues[i] < this.JumpAlgoConfig.JumpHighSlopeStartRequirementValue)
                        {
                            endL = i - 1;
                            break;
                        }
                    }
                    //上述循环，endL 保存了连续符合起始跳跃值的区域的结束位置

                    //符合 连续个数要求
                    if (endL - startL + 1 >= this.JumpAlgoConfig.JumpHighSeriesMinAcceleratorCount)
                    {
                        // Without a steep left sample, the right foot is not examined for this
                        // run.
                        bool gotL = false;
                        for (int i = startL; i <= endL; i++)
                        {
                            //区域中至少有一个值达到最小斜率要求以确保是有力的跳跃，否则可能是扭动
                            if (footLeftOriginalSlopeValues[i] >= this.JumpAlgoConfig.JumpHighSlopeMinRequirementValue)
                            {
                                gotL = true;
                                break;
                            }
                        }
                        if (gotL)
                        {
                            //遍历分析 右边的情况
                            for (int i = startL; i <= endL; i++)
                            {
                                //如果有 跳跃陡峭度大于指定值 才进行遍历
                                if (footRightOriginalSlopeValues[i] >= this.JumpAlgoConfig.JumpHighSlopeStartRequirementValue)
                                {

                                    // Each left-run sample where the right slope passes the start
                                    // threshold opens a right run. The right run goes from there
                                    // to the first right sample below the threshold and may end
                                    // after endL. Its start is i, not necessarily where the right
                                    // foot's rise began; the score step recovers that by widening
                                    // to the left.
                                    var endR = i;
                                    var startR = i;
                                    for (int j = i + 1; j < count; j++)
                                    {
                                        if (footRightOriginalSlopeValues[j] < this.JumpAlgoConfig.JumpHighSlopeStartRequirementValue)
                                        {
                                            endR = j - 1;
                                            break;
                                        }
                                    }

                                    //符合 连续个数要求
                                    if (endR - startR + 1 >= this.JumpAlgoConfig.JumpHighSeriesMinAcceleratorCount)
                                    {
                                        bool gotR = false;
                                        for (int j = startR; j <= endR; j++)
                                        {
                                            if (footRightOriginalSlopeValues[j] >= this.JumpAlgoConfig.JumpHighSlopeMinRequirementValue)
                                            {
                                                gotR = true;
                                                break;
                                            }
                                        }
                                        if (gotR)
                                        {
                                            JumpHighFootInfo jumpHighFootInfo = null;
                                            // One left run can add several results when more than
                                            // one qualifying right run starts within it.
                                            if (this.CalculateOnceJumpedHighScore(count, footLeftOriginalValues, footRightOriginalValues, footLeftOriginalSlopeValues, footRightOriginalSlopeValues, startL, endL, startR, endR, out jumpHighFootInfo))
                                            {
                                                if (jumpHighFootInfo != null)
                                                {
                                                    jumpHighInfos.Add(jumpHighFootInfo);
                                                }
                                            }
                                        }
                                    }
                                    // The for loop's i++ then continues at endR+1, skipping the
                                    // rest of this right run, and this happens even when the run
                                    // failed the checks. If endR lies at or past endL, the
                                    // left-run loop ends.
                                    i = endR;
                                }
                            }
                        }
                    }
                    // Same resume rule as the spine scan: the next check starts right after the
                    // left run. The right runs do not move pos.
                    pos = endL;
                }
                pos++;
            }
        }


        /// <summary>
        /// 单次跳跃生成的高度分数
        /// </summary>
        /// <param name="count"></param>
        /// <param name="baseValues"></param>
        /// <param name="baseSlopeValues"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="jumpHighSpineBaseInfo"></param>
        /// <returns>是否成功，失败则没有具体的有效数据</returns>
        private bool CalculateOnceJumpedHighScore(
       int count,
       double[] baseValues,
       double[] baseSlopeValues,
       int start,
       int end,
       out JumpHighSpineBaseInfo jumpHighSpineBaseInfo)
        {
            // Widens [start, end] while the neighbouring slopes still meet the start threshold. It
            // then looks for the highest value in the widened range, padded by two samples on each
            // side and clipped to 0..count−1, and scores the rise from the value at start to that
            // peak.
            jumpHighSpineBaseInfo = null;
            //在 数据区间 [start, end] 上已经有了跳跃的特征值，现在 核定其边界线 , 
            //结束的右侧
            for (int i = end + 1; i < count; i++)
            {
                // When called from the spine scan, end already sits before a below-threshold
                // slope, so this loop moves end only when the run reached the data end. In that
                // case it extends end to count−1.
                if (baseSlopeValues[i] >= this.JumpAlgoConfig.JumpHighSlopeStartRequirementValue)
                {
                    end = i;
                    continue;
                }
                break;
            }
            //开始的左侧
            for (int i = start - 1; i >= 0; i--)
            {
                // Moves start back over earlier samples that still meet the threshold. This
                // matters when the given start lies inside a run, as it does for a run re-entered
                // after reaching the data end.
                if (baseSlopeValues[i] >= this.JumpAlgoConfig.JumpHighSlopeStartRequirementValue)
                {
                    start = i;
                    continue;
                }
                break;
            }


            //分析值计算选项
            //在数据范围 [start - 2, end + 2] 中找最大值
            var maxIndex = -1;
            // The two-sample padding matches the centred slope window: the last qualifying slope
            // at end covers values up to end+2, so the peak may lie just after the run.
            for (int i = start - 2; i <= end + 2; i++)
            {
                if (i >= 0 && i < count)
                {
                    // The first index in range seeds the maximum, and the strict comparison keeps
                    // the earliest index on ties. start is always within 0..count−1, so maxIndex
                    // ends at a valid index.
                    if (maxIndex < 0)
                    {
                        maxIndex = i;
                    }
                    else
                    {
                        if (baseValues[i] > baseValues[maxIndex])
                        {
                            maxIndex = i;
                        }
                    }
                }
            }
            // Example: a value of 1.00 at start and a peak of 1.35 give 0.35. With
            // JumpHighMinScoreValue at 0.30, a result holding 0.35 and the peak index is returned.
            // The baseline is the value at the widened start, not the lowest value in the window.
            var originalDifference = baseValues[maxIndex] - baseValues[start];

            //高于要求程度
            if (originalDifference >= this.JumpAlgoConfig.JumpHighMinScoreValue)
            {
                jumpHighSpineBaseInfo = new JumpHighSpineBaseInfo(originalDifference, maxIndex);
                return true;
            }
            return false;
        }


        /// <summary>
        /// 单次跳跃生成的高度分数
        /// </summary>
        /// <param name="count"></param>
        /// <param name="leftValues"></param>
        /// <param name="rightValues"></param>
        /// <param name="leftSlopeValues"></param>
        /// <param name="rightSlopeValues"></param>
        /// <param name="startL"></param>
        /// <param name="endL"></param>
        /// <param name="startR"></param>
        /// <param name="endR"></param>
        /// <param name="jumpHighFootInfo"></param>
        /// <returns>是否成功，失败则没有具体的有效数据</returns>
        private bool CalculateOnceJumpedHighScore(
            int count,
            double[] leftValues,
            double[] rightValues,
            double[] leftSlopeValues,
            double[] rightSlopeValues,
            int startL,
            int endL,
            int startR,
            int endR,
            out JumpHighFootInfo jumpHighFootInfo)
        {
            // Performs the same widening and peak search as the spine version, once for each foot.
            // The jump is accepted only if the two peaks are at most one sample apart and both
            // rises reach the minimum score.
            jumpHighFootInfo = null;
            //在 数据区间上已经有了跳跃的特征值，现在 核定其边界线 , 
            //左脚
            //左脚，结束的右侧
            for (int i = endL + 1; i < count; i++)
            {
                if (leftSlopeValues[i] >= this.JumpAlgoConfig.JumpHighSlopeStartRequirementValue)
                {
                    endL = i;
                    continue;
                }
                break;
            }
            //左脚，开始的左侧
            for (int i = startL - 1; i >= 0; i--)
            {
                if (leftSlopeValues[i] >= this.JumpAlgoConfig.JumpHighSlopeStartRequirementValue)
                {
                    startL = i;
                    continue;
                }
                break;
            }

            //右脚
            //右脚，结束的右侧
            for (int i = endR + 1; i < count; i++)
            {
                // endR may already lie past endL. The right foot is widened only against its own
                // slopes, independent of the left run.
                if (rightSlopeValues[i] >= this.JumpAlgoConfig.JumpHighSlopeStartRequirementValue)
                {
                    endR = i;
                    continue;
                }
                break;
            }
            //右脚，开始的左侧
            for (int i = startR - 1; i >= 0; i--)
            {
                // startR was set to a sample inside the left run, so this loop can move it back
                // before startL when the right foot's slopes passed the threshold earlier.
                if (rightSlopeValues[i] >= this.JumpAlgoConfig.JumpHighSlopeStartRequirementValue)
                {
                    startR = i;
                    continue;
                }
                break;
            }


            //分析值计算选项
            //在数据范围 [start - 2, end + 2] 中找最大值
            //左脚 指标
            var maxIndexL = -1;
            // Clipped to 0..count−1, with ties going to the earliest index, as in the spine
            // version.
            for (int i = startL - 2; i <= endL + 2; i++)
            {
                if (i >= 0 && i < count)
                {
                    if (maxIndexL < 0)
                    {
                        maxIndexL = i;
                    }
                    else
                    {
                        if (leftValues[i] > leftValues[maxIndexL])
                        {
                            maxIndexL = i;
                        }
                    }
                }
            }
            //右脚 指标
            var maxIndexR = -1;
            for (int i = startR - 2; i <= endR + 2; i++)
            {
                if (i >= 0 && i < count)
                {
                    if (maxIndexR < 0)
                    {
                        maxIndexR = i;
                    }
                    else
                    {
                        if (rightValues[i] > rightValues[maxIndexR])
                        {
                            maxIndexR = i;
                        }
                    }
                }
            }

            // The test is > 0 rather than ≥ 0, so a peak at the first sample is rejected. Peaks
            // two or more samples apart are rejected too. Example: peaks at 40 and 41 pass, while
            // 40 and 42 do not.
            if (maxIndexL > 0 && maxIndexR > 0
                && Math.Abs(maxIndexL - maxIndexR) <= 1)
            {
                // Each foot is measured from its own widened start, so the two differences can
                // rest on different baselines.
                var originalDifferenceL = leftValues[maxIndexL] - leftValues[startL];
                var originalDifferenceR = rightValues[maxIndexR] - rightValues[startR];

                //高于要求程度
                if (originalDifferenceL >= this.JumpAlgoConfig.JumpHighMinScoreValue
                && originalDifferenceR >= this.JumpAlgoConfig.JumpHighMinScoreValue)
                {
                    // The stored start and end indexes are the widened bounds, not the ones the
                    // scan passed in.
                    jumpHighFootInfo = new JumpHighFootInfo(
                        originalDifferenceL,
                        originalDifferenceR,
                        startL, maxIndexL
                        , endL, startR
                        , maxIndexR, endR
                        );
                    return true;
                }
            }

            return false;
        }

        #endregion

        #region 跳跃分析，核心部分

        /// <summary>
        /// 分析长度数据
        /// </summary>
        /// <param name="csvFileName">要分析的CSV文件</param>
        /// <param name="jumpLongXInfos">分析到的值 X 坐标指示的长度结果（可能会为 null）</param>
        public void AnalyseJumpLongData(string csvFileName, out List<JumpLongXInfo> jumpLongXInfos)
        {
            // Collects all three axes for both feet, so every X, Y and Z column of both feet must
            // exist even though this analysis reads only X.
            jumpLongXInfos = null;
            var footLeftKey = "FootLeft";
            var footRightKey = "FootRight";
            var keyJoints = new Dictionary<string, List<Axis>>()
            {
                { footLeftKey,  new List<Axis>(){ Axis.X, Axis.Y, Axis.Z } },
                { footRightKey,  new List<Axis>(){ Axis.X, Axis.Y, Axis.Z } },
            };
            Dictionary<string, List<JointRecordInfo>> jointRecordInfos = null;
            CollectJointRecords(csvFileName, keyJoints, out jointRecordInfos);
            if (jointRecordInfos != null)
            {
                if (jointRecordInfos.ContainsKey(footLeftKey) && jointRecordInfos.ContainsKey(footRightKey))
                {
                    var footLeftRecordInfos = jointRecordInfos[footLeftKey];
                    var footRightRecordInfos = jointRecordInfos[footRightKey];
                    AnalyseJumpLongData(footLeftRecordInfos, footRightRecordInfos, out jumpLongXInfos);
                }
            }
        }

        /// <summary>
        /// 分析长度数据
        /// </summary>
        /// <param name="csvFileName">要分析的CSV文件</param>
        /// <param name="jumpLongZInfos">分析到的值 Z 坐标指示的长度结果（可能会为 null）</param>
        public void AnalyseJumpLongData(string csvFileName, out List<JumpLongZInfo> jumpLongZInfos)
        {
            // Same collection as the X overload. The out type List<JumpLongZInfo> selects the Z
            // list overload.
            jumpLongZInfos = null;
            var footLeftKey = "FootLeft";
            var footRightKey = "FootRight";
            var keyJoints = new Dictionary<string, List<Axis>>()
            {
                { footLeftKey,  new List<Axis>(){ Axis.X, Axis.Y, Axis.Z } },
                { footRightKey,  new List<Axis>(){ Axis.X, Axis.Y, Axis.Z } },
            };
            Dictionary<string, List<JointRecordInfo>> jointRecordInfos = null;
            CollectJointRecords(csvFileName, keyJoints, out jointRecordInfos);
            if (jointRecordInfos != null)
            {
                if (jointRecordInfos.ContainsKey(footLeftKey) && jointRecordInfos.ContainsKey(footRightKey))
                {
                    var footLeftRecordInfos = jointRecordInfos[footLeftKey];
                    var footRightRecordInfos = jointRecordInfos[footRightKey];
                    AnalyseJumpLongData(footLeftRecordInfos, footRightRecordInfos, out jumpLongZInfos);
                }
            }
        }


        /// <summary>
        /// 分析长度数据
        /// </summary>
        /// <param name="footLeftRecordInfos">左脚记录</param>
        /// <param name="footRightRecordInfos">右脚记录</param>
        /// <param name="jumpLongXInfos">分析到的值 X 坐标指示的长度结果（可能会为 null）</param>
        public void AnalyseJumpLongData(List<JointRecordInfo> footLeftRecordInfos, List<JointRecordInfo> footRightRecordInfos, out List<JumpLongXInfo> jumpLongXInfos)
        {
            // Runs the same two-foot scan as the height analysis, but on FramePosition[0] and on
            // absolute slopes, with the JumpLong thresholds. The result list is never null.
            jumpLongXInfos = new List<JumpLongXInfo>();

            var footLeftValues = footLeftRecordInfos.Select(x => x.FramePosition[0]).ToList();
            var footRightValues = footRightRecordInfos.Select(x => x.FramePosition[0]).ToList();


            double[] footLeftOriginalValues, footRightOriginalValues;
            double[] footLeftOriginalSlopeValues, footRightOriginalSlopeValues;
            // Same zero padding rule as the height scan when the two lists differ in length.
            var count = Math.Max(footLeftValues.Count, footRightValues.Count);
            this.PrepareJumpOrginalDataValues(footLeftValues, count, out footLeftOriginalValues, out footLeftOriginalSlopeValues);
            this.PrepareJumpOrginalDataValues(footRightValues, count, out footRightOriginalValues, out footRightOriginalSlopeValues);


            //遍历计算 斜率绝对值大于起始跳跃值 的区域 ，认为跳跃中
            var pos = 0;
            // Comparing absolute values means movement in either direction along the axis counts.
            // Example with a start threshold of 0.02: slopes −0.03, −0.05, 0.04 all pass, so a
            // backward stretch and a forward stretch next to each other form one run.
            while (pos < count)
            {
                //符合 起始跳跃的值
                if (Math.Abs(footLeftOriginalSlopeValues[pos]) >= this.JumpAlgoConfig.JumpLongSlopeStartRequirementValue)
                {
                    var endL = pos;
                    var startL = pos;
                    for (int i = pos + 1; i < count; i++)
                    {
                        if (Math.Abs(footLeftOriginalSlopeValues[i]) < this.JumpAlgoConfig.JumpLongSlopeStartRequirementValue)
                        {
                            endL = i - 1;
                            break;
                        }
                    }
                    //上述循环，endL 保存了连续符合起始跳跃值的区域的结束位置

                    //符合 连续个数要求
                    if (endL - startL + 1 >= this.JumpAlgoConfig.JumpLongSeriesMinAcceleratorCount)
                    {
                        // At least one sample must reach the minimum slope in absolute value.
                        bool gotL = false;
                        for (int i = startL; i <= endL; i++)
                        {
                            //区域中至少有一个值达到最小斜率要求以确保是有力的跳跃，否则可能是扭动
                            if (Math.Abs(footLeftOriginalSlopeValues[i]) >= this.JumpAlgoConfig.JumpLongSlopeMinRequirementValue)
                            {
                                gotL = true;
                                break;
                            }
                        }
                        if (gotL)
                        {
                            //遍历分析 右边的情况
                            for (int i = startL; i <= endL; i++)
                            {
                                //如果有 跳跃陡峭度大于指定值 才进行遍历
                                if (Math.Abs(footRightOriginalSlopeValues[i]) >= this.JumpAlgoConfig.JumpLongSlopeStartRequirementValue)
                                {

                                    // As in the height scan, a right run starts at a left-run
                                    // sample and may extend past endL.
                                    var endR = i;
                                    var startR = i;
                                    for (int j = i + 1; j < count; j++)
                                    {
                                        if (Math.Abs(footRightOriginalSlopeValues[j]) < this.JumpAlgoConfig.JumpLongSlopeStartRequirementValue)
                                        {
                                            endR = j - 1;
                                            break;
                                        }
                                    }

                                    //符合 连续个数要求
                                    if (endR - startR + 1 >= this.JumpAlgoConfig.JumpLongSeriesMinAcceleratorCount)
                                    {
                                        bool gotR = false;
                                        for (int j = startR; j <= endR; j++)
                                        {
                                            if (Math.Abs(footRightOriginalSlopeValues[j]) >= this.JumpAlgoConfig.JumpLongSlopeMinRequirementValue)
                                            {
                                                gotR = true;
                                                break;
                                            }
                                        }
                                        if (gotR)
                                        {
                                            JumpLongXInfo jumpLongXInfo = null;
                                            if (this.CalculateOnceJumpedLongScore(count, footLeftOriginalValues, footRightOriginalValues, footLeftOriginalSlopeValues, footRightOriginalSlopeValues, startL, endL, startR, endR, out jumpLongXInfo))
                                            {
                                                if (jumpLongXInfo != null)
                                                {
                                                    jumpLongXInfos.Add(jumpLongXInfo);
                                                }
                                            }
                                        }
                                    }
                                    // Skips the rest of the right run in the left-run loop,
                                    // whether or not the run qualified.
                                    i = endR;
                                }
                            }
                        }
                    }
                    // Scanning resumes after the left run, with the same data-end exception as the
                    // height scans.
                    pos = endL;
                }
                pos++;
            }
        }




        /// <summary>
        /// 分析长度数据
        /// </summary>
        /// <param name="footLeftRecordInfos">左脚记录</param>
        /// <param name="footRightRecordInfos">右脚记录</param>
        /// <param name="jumpLongZInfos">分析到的值 Z 坐标指示的长度结果（可能会为 null）</param>
        public void AnalyseJumpLongData(List<JointRecordInfo> footLeftRecordInfos, List<JointRecordInfo> footRightRecordInfos, out List<JumpLongZInfo> jumpLongZInfos)
        {
            // Identical to the X overload in every threshold and step, except that it reads
            // FramePosition[2] and produces JumpLongZInfo results.
            jumpLongZInfos = new List<JumpLongZInfo>();

            // A record with fewer than three positions throws here.
            var footLeftValues = footLeftRecordInfos.Select(x => x.FramePosition[2]).ToList();
            var footRightValues = footRightRecordInfos.Select(x => x.FramePosition[2]).ToList();


            double[] footLeftOriginalValues, footRightOriginalValues;
            double[] footLeftOriginalSlopeValues, footRightOriginalSlopeValues;
            var count = Math.Max(footLeftValues.Count, footRightValues.Count);
            this.PrepareJumpOrginalDataValues(footLeftValues, count, out footLeftOriginalValues, out footLeftOriginalSlopeValues);
            this.PrepareJumpOrginalDataValues(footRightValues, count, out footRightOriginalValues, out footRightOriginalSlopeValues);


            //遍历计算 斜率绝对值大于起始跳跃值 的区域 ，认为跳跃中
            var pos = 0;
            while (pos < count)
            {
                //符合 起始跳跃的值
                if (Math.Abs(footLeftOriginalSlopeValues[pos]) >= this.JumpAlgoConfig.JumpLongSlopeStartRequirementValue)
                {
                    var endL = pos;
                    var startL = pos;
                    for (int i = pos + 1; i < count; i++)
                    {
                        if (Math.Abs(footLeftOriginalSlopeValues[i]) < this.JumpAlgoConfig.JumpLongSlopeStartRequirementValue)
                        {
                            endL = i - 1;
                            break;
                        }
                    }
                    //上述循环，endL 保存了连续符合起始跳跃值的区域的结束位置

                    //符合 连续个数要求
                    if (endL - startL + 1 >= this.JumpAlgoConfig.JumpLongSeriesMinAcceleratorCount)
                    {
                        bool gotL = false;
                        for (int i = startL; i <= endL; i++)
                        {
                            //区域中至少有一个值达到最小斜率要求以确保是有力的跳跃，否则可能是扭动
                            if (Math.Abs(footLeftOriginalSlopeValues[i]) >= this.JumpAlgoConfig.JumpLongSlopeMinRequirementValue)
                            {
                                gotL = true;
                                break;
                            }
                        }
                        if (gotL)
                        {
                            //遍历分析 右边的情况
                            for (int i = startL; i <= endL; i++)
                            {
                                //如果有 跳跃陡峭度大于指定值 才进行遍历
                                if (Math.Abs(footRightOriginalSlopeValues[i]) >= this.JumpAlgoConfig.JumpLongSlopeStartRequirementValue)
                                {

                                    var endR = i;
                                    var startR = i;
                                    for (int j = i + 1; j < count; j++)
                                    {
                                        if (Math.Abs(footRightOriginalSlopeValues[j]) < this.JumpAlgoConfig.JumpLongSlopeStartRequirementValue)
                                        {
                                            endR = j - 1;
                                            break;
                                        }
                                    }

                                    //符合 连续个数要求
                                    if (endR - startR + 1 >= this.JumpAlgoConfig.JumpLongSeriesMinAcceleratorCount)
                                    {
                                        bool gotR = false;
                                        for (int j = startR; j <= endR; j++)
                                        {
                                            if (Math.Abs(footRightOriginalSlopeValues[j]) >= this.JumpAlgoConfig.JumpLongSlopeMinRequirementValue)
                                            {
                                                gotR = true;
                                                break;
                                            }
                                        }
                                        if (gotR)
                                        {
                                            JumpLongZInfo jumpLongZInfo = null;
                                            if (this.CalculateOnceJumpedLongScore(count, footLeftOriginalValues, footRightOriginalValues, footLeftOriginalSlopeValues, footRightOriginalSlopeValues, startL, endL, startR, endR, out jumpLongZInfo))
                                            {
                                                if (jumpLongZInfo != null)
                                                {
                                                    jumpLongZInfos.Add(jumpLongZInfo);
                                                }
                                            }
                                        }
                                    }
                                    i = endR;
                                }
                            }
                        }
                    }
                    // Same resume rule as the X overload.
                    pos = endL;
                }
                pos++;
            }
        }



        /// <summary>
        /// 单次跳跃生成的长度分数
        /// </summary>
        /// <param name="count"></param>
        /// <param name="leftValues"></param>
        /// <param name="rightValues"></param>
        /// <param name="leftSlopeValues"></param>
        /// <param name="rightSlopeValues"></param>
        /// <param name="startL"></param>
        /// <param name="endL"></param>
        /// <param name="startR"></param>
        /// <param name="endR"></param>
        /// <param name="jumpLongXInfo"></param>
        /// <returns>是否成功，失败则没有具体的有效数据</returns>
        private bool CalculateOnceJumpedLongScore(
            int count,
            double[] leftValues,
            double[] rightValues,
            double[] leftSlopeValues,
            double[] rightSlopeValues,
            int startL,
            int endL,
            int startR,
            int endR,
            out JumpLongXInfo jumpLongXInfo)
        {
            // Widening uses absolute slopes against the JumpLong start threshold. The peak index
            // here is the sample with the largest absolute slope, not the largest position. The
            // score is the net displacement between the widened start and end.
            jumpLongXInfo = null;
            //在 数据区间上已经有了跳跃的特征值，现在 核定其边界线 , 
            //左脚
            //左脚，结束的右侧
            for (int i = endL + 1; i < count; i++)
            {
                // Extends endL only while the absolute slope stays at or above the start
                // threshold; the first lower sample stops it.
                if (Math.Abs(leftSlopeValues[i]) >= this.JumpAlgoConfig.JumpLongSlopeStartRequirementValue)
                {
                    endL = i;
                    continue;
                }
                break;
            }
            //左脚，开始的左侧
            for (int i = startL - 1; i >= 0; i--)
            {
                if (Math.Abs(leftSlopeValues[i]) >= this.JumpAlgoConfig.JumpLongSlopeStartRequirementValue)
                {
                    startL = i;
                    continue;
                }
                break;
            }

            //右脚
            //右脚，结束的右侧
            for (int i = endR + 1; i < count; i++)
            {
                if (Math.Abs(rightSlopeValues[i]) >= this.JumpAlgoConfig.JumpLongSlopeStartRequirementValue)
                {
                    endR = i;
                    continue;
                }
                break;
            }
            //右脚，开始的左侧
            for (int i = startR - 1; i >= 0; i--)
            {
                if (Math.Abs(rightSlopeValues[i]) >= this.JumpAlgoConfig.JumpLongSlopeStartRequirementValue)
                {
                    startR = i;
                    continue;
                }
                break;
            }


            //分析值计算选项
            //在数据范围 [start - 2, end + 2] 中找斜率绝对值最大的位置
            //左脚 指标
            var maxIndexL = -1;
            // Example: absolute slopes of 0.03, 0.08 and 0.05 in the window put maxIndexL on the
            // 0.08 sample, with the earliest index winning ties. The index serves only the pairing
            // test and the stored result.
            for (int i = startL - 2; i <= endL + 2; i++)
            {
                if (i >= 0 && i < count)
                {
                    if (maxIndexL < 0)
                    {
                        maxIndexL = i;
                    }
                    else
                    {
                        if (Math.Abs(leftSlopeValues[i]) > Math.Abs(leftSlopeValues[maxIndexL]))
                        {
                            maxIndexL = i;
                        }
                    }
                }
            }
            //右脚 指标
            var maxIndexR = -1;
            for (int i = startR - 2; i <= endR + 2; i++)
            {
                if (i >= 0 && i < count)
                {
                    if (maxIndexR < 0)
                    {
                        maxIndexR = i;
                    }
                    else
                    {
                        if (Math.Abs(rightSlopeValues[i]) > Math.Abs(rightSlopeValues[maxIndexR]))
                        {
                            maxIndexR = i;
                        }
                    }
                }
            }

            // Same pairing rule as the height analysis: both indexes must be greater than 0 and at
            // most one sample apart.
            if (maxIndexL > 0 && maxIndexR > 0
                && Math.Abs(maxIndexL - maxIndexR) <= 1)
            {
                // The distance is the absolute difference between the values at the widened start
                // and end, so travel in either direction counts. The two padding samples outside
                // the run are not included. Example: an X value of 0.10 at startL and 0.55 at endL
                // give 0.45.
                var originalDifferenceL = Math.Abs(leftValues[startL] - leftValues[endL]);
                var originalDifferenceR = Math.Abs(rightValues[startR] - rightValues[endR]);

                //高于要求程度
                if (originalDifferenceL >= this.JumpAlgoConfig.JumpLongMinScoreValue
                && originalDifferenceR >= this.JumpAlgoConfig.JumpLongMinScoreValue)
                {
                    // Stores both distances together with the widened bounds and the peak-slope
                    // indexes of both feet.
                    jumpLongXInfo = new JumpLongXInfo(
                        originalDifferenceL,
                        originalDifferenceR,
                        startL, maxIndexL
                        , endL, startR
                        , maxIndexR, endR
                        );
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// 单次跳跃生成的长度分数
        /// </summary>
        /// <param name="count"></param>
        /// <param name="leftValues"></param>
        /// <param name="rightValues"></param>
        /// <param name="leftSlopeValues"></param>
        /// <param name="rightSlopeValues"></param>
        /// <param name="startL"></param>
        /// <param name="endL"></param>
        /// <param name="startR"></param>
        /// <param name="endR"></param>
        /// <param name="jumpLongZInfo"></param>
        /// <returns>是否成功，失败则没有具体的有效数据</returns>
        private bool CalculateOnceJumpedLongScore(
            int count,
            double[] leftValues,
            double[] rightValues,
            double[] leftSlopeValues,
            double[] rightSlopeValues,
            int startL,
            int endL,
            int startR,
            int endR,
            out JumpLongZInfo jumpLongZInfo)
        {
            // Same widening, peak-slope search, pairing test and distance as the X overload,
            // applied to the Z series.
            jumpLongZInfo = null;
            //在 数据区间上已经有了跳跃的特征值，现在 核定其边界线 , 
            //左脚
            //左脚，结束的右侧
            for (int i = endL + 1; i < count; i++)
            {
                if (Math.Abs(leftSlopeValues[i]) >= this.JumpAlgoConfig.JumpLongSlopeStartRequirementValue)
                {
                    endL = i;
                    continue;
                }
                break;
            }
            //左脚，开始的左侧
            for (int i = startL - 1; i >= 0; i--)
            {
                if (Math.Abs(leftSlopeValues[i]) >= this.JumpAlgoConfig.JumpLongSlopeStartRequirementValue)
                {
                    startL = i;
                    continue;
                }
                break;
            }

            //右脚
            //右脚，结束的右侧
            for (int i = endR + 1; i < count; i++)
            {
                if (Math.Abs(rightSlopeValues[i]) >= this.JumpAlgoConfig.JumpLongSlopeStartRequirementValue)
                {
                    endR = i;
                    continue;
                }
                break;
            }
            //右脚，开始的左侧
            for (int i = startR - 1; i >= 0; i--)
            {
                if (Math.Abs(rightSlopeValues[i]) >= this.JumpAlgoConfig.JumpLongSlopeStartRequirementValue)
                {
                    startR = i;
                    continue;
                }
                break;
            }


            //分析值计算选项
            //在数据范围 [start - 2, end + 2] 中找斜率绝对值最大的位置
            //左脚 指标
            var maxIndexL = -1;
            // Takes the largest absolute slope within the window, clipped to 0..count−1.
            for (int i = startL - 2; i <= endL + 2; i++)
            {
                if (i >= 0 && i < count)
                {
                    if (maxIndexL < 0)
                    {
                        maxIndexL = i;
                    }
                    else
                    {
                        if (Math.Abs(leftSlopeValues[i]) > Math.Abs(leftSlopeValues[maxIndexL]))
                        {
                            maxIndexL = i;
                        }
                    }
                }
            }
            //右脚 指标
            var maxIndexR = -1;
            for (int i = startR - 2; i <= endR + 2; i++)
            {
                if (i >= 0 && i < count)
                {
                    if (maxIndexR < 0)
                    {
                        maxIndexR = i;
                    }
                    else
                    {
                        if (Math.Abs(rightSlopeValues[i]) > Math.Abs(rightSlopeValues[maxIndexR]))
                        {
                            maxIndexR = i;
                        }
                    }
                }
            }

            if (maxIndexL > 0 && maxIndexR > 0
                && Math.Abs(maxIndexL - maxIndexR) <= 1)
            {
                // Net Z displacement over each foot's widened run, compared against
                // JumpLongMinScoreValue for both feet.
                var originalDifferenceL = Math.Abs(leftValues[startL] - leftValues[endL]);
                var originalDifferenceR = Math.Abs(rightValues[startR] - rightValues[endR]);

                //高于要求程度
                if (originalDifferenceL >= this.JumpAlgoConfig.JumpLongMinScoreValue
                && originalDifferenceR >= this.JumpAlgoConfig.JumpLongMinScoreValue)
                {
                    jumpLongZInfo = new JumpLongZInfo(
                        originalDifferenceL,
                        originalDifferenceR,
                        startL, maxIndexL
                        , endL, startR
                        , maxIndexR, endR
                        );
                    return true;
                }
            }

            return false;
        }
        #endregion
    }
}
