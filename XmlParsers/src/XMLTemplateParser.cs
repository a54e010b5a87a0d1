/*
 * Declares an empty parser type with only a default constructor.
 */
namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.Tools
{
	public class XMLTemplateParser
	{
		public XMLTemplateParser()
		{
		}
	}
}
