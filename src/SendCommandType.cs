namespace ThinkPenSDK
{
	/// <summary>
    /// 下发数据的指令类型
	/// </summary>
	public enum SendCommandType
	{
		Check			    = 0x43,		// 检测
		ConfigChannel		= 0x23,		// 配置频率
		ConfigController	= 0x29,		// 配置主机
		ConfigEnd			= 0x27,		// 配置结束
		ConfigReceiver		= 0x25,		// 配置作答器
		End				    = 0x21,		// 配置主机
		GroupChoiceBegin	= 0x2F,		// 点名
		/// <summary>
		/// These three values are decimal, unlike the surrounding hex codes, so they do not fit in
		/// one byte; confirm how they are sent before changing them.
		/// </summary>
		MultiChoiceBegin	= 2627,	// 多选
		MultiChoiceEnd		= 0x6F,		// 多选结束
		Race				= 2427,	// 抢答器测试
		SingleChoiceBegin	= 2227,	// 打开投票模块
		SingleChoiceEnd  	= 0x6B,		// 打开投票模块
		Test				= 0x2B,		// 作答器检测
        /// <summary>
        /// The trailing bit patterns are the binary form of each hex value.
        /// </summary>
        WriteBegin			= 0x57,	    // 书写开始  0101 0111
        WriteEnd			= 0x59,	    // 书写结束  0101 1001
        ECC                 = 0x71      //错误检测码 有数据 0111 0001
    };
}
