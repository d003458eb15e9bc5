// Namespaces that files of this program name only in their using lines.
namespace LuaxModule
{
}

namespace GameProtocol
{
}

namespace GameLogic
{
}

namespace GameLogic.Logic
{
}

namespace GameClient
{
}

namespace com.nucleus.h1
{
}
