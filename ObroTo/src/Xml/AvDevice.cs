using System.Xml;

namespace ObroTo.Xml
{
}
