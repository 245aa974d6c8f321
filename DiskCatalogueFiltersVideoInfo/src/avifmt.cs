/* AVI formats:
 * 
 */

using System;

using DiskCatalogue.Common;

namespace DiskCatalogue.Filters.VideoInfo
{
	/* AVI Description code (varies whether main AVI header, or stream header):
	 * 
	 * 'vids' - video
	 * 'auds' - audio
	 * 'mids' - midi
	 * 'txts' - text
	 */
	/* Video format/compression:
	 * Video format codes are specified in 'biCompression' entry of structure 
	 * 't_AVI_BITMAPINFOHEADER'.
	 */
	
	/* Advanced Systems Format (ASF) media compression codes:
	 * 
	 * .wmv: 
	 *		DivX Low-Motion : DIV3
	 *		DivX Fast-Motion (for camport) : DIV4
	 *		DivX Fast-Motion : DIV5
	 *		DivX Full High Definition : DIV6
	 *		MPEG-4 High Motion / Fast Motion v3 (.avi,.wmv) : MP43 
	 *		MPEG-4 High Motion / Fast Motion v1.1 (.wmv) : MP4S
	 *		MPEG-4 High Motion / Fast Motion v1 (.avi,.wmv) : M4S2
	 *		MPEG-4 High Motion v1 (.avi) : MPG4
	 *		MPEG-4 High Motion v2 (.avi) : MP4V
	 * .wma:
	 *		Microsoft MPEG 3 CBR/VBR Audio (.wmv): MPEG0001
	 *		Microsoft MPEG 4 CBR/VBR Audio (.wmv): 1000
	 *		Microsoft MPEG 4 CBR/VBR Audio (.wma): 3000
	 *		MPEG 3 VBR/ABR Audio : .55
	 *		MPEG 3 CBR Audio : .50
	 *		Microsoft Audio/Voice : 0130
	 *		ADP(Used for speech.) : 0101(A)
	 */

	/* 4CC Video Codecs:
	 * Codec Type	FourCC								Header Type
	 * Microsoft DV	FourCC 'dvsd'						Standard
	 * DVCPro HD	FourCC 'dvh5', 'dvh6'				OpenDML
	 * DVCPro50		FourCC 'dvp5', 'dvp6'				OpenDML
	 * DVCPro		FourCC 'dvpp'						Standard
	 * DV50			FourCC 'dv5p', 'dv5n' , 'dv50'		OpenDML
	 * DVCAM		FourCC 'dvis'						Standard
	 * DVC			FourCC 'CDVC'						OpenDML
	 * HuffyUV		FourCC 'HFYU'						Standard
	 * Video 1		FourCC 'CRAM', 'MSVC', or 'WHAM'	Standard
	 */
}
