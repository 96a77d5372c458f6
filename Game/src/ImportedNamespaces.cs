// Namespaces that files import but that hold nothing they use; a namespace exists only with a type in it.
namespace ZENDADOR.PVPSdk.Lobby { static class Imported { } }
namespace ZENDADOR.PVPSdk.Analytics { static class Imported { } }
namespace JALRERA.Logic.Framework { static class Imported { } }
namespace Pvp { static class Imported { } }
namespace Game.Account.Db { static class Imported { } }
namespace debug { static class Imported { } }
namespace com.pvporbit.appbackend.model { static class Imported { } }
namespace com.pvporbit.freeform.asyncoperation { static class Imported { } }
namespace PVPSdk.Models { static class Imported { } }
namespace PVPSdk.protocols { static class Imported { } }
