namespace DiskCatalogue.Filters.MP3FreeDBInfo
{
	#region Common types

	/// <summary>
	/// MPEG 1 Layer 3 audio format enum
	/// </summary>
	public enum MP3VBRType
	{
		CBR,			// constant bit rate - bit rate is fixed on all frames.
		VBR,			// variable bit rate - bit rate is varying from frame to frame.
		VBRI,
	}

	public enum MP3Version
	{
		/// <summary>
		/// Values follow the 2-bit version field of an MPEG frame header, so the order must not
		/// change.
		/// </summary>
		Version25 = 0, 
		Reserved,
		Version20,
		Version10,
	}

	public enum MP3Layer
	{
		/// <summary>
		/// Values follow the 2-bit layer field, where 1 means Layer III and 3 means Layer I.
		/// </summary>
		Reserved = 0,
		Layer_III,
		Layer_II,
		Layer_I,
	}

	/// <summary>
	/// Order matches the 2-bit channel-mode field of the frame header.
	/// </summary>
	public enum MP3Mode
	{
		Stereo,
		JointStereo,
		DualChannel,
		SingleChannel,
	}

	/// <summary>
	/// Order matches the 2-bit emphasis field; 2 is reserved.
	/// </summary>
	public enum MP3Emphasis
	{
		None,
		_50_15th,
		Reserved,
		CCITT_J_17,	
	}

	public enum MP3SubFormat
	{
		MPEG,
		WAV,
	}

	/// <summary>
	/// Stored as a byte to match a one-byte encoding field.
	/// </summary>
	public enum TextEncodingEnum : byte
	{
		ISO_8859_1 = 0,
		Unicode = 1,
	}

	public enum TimeStampFormatType : byte
	{
		Frames = 1,
		Milliseconds = 2,
	}

	#endregion
}
