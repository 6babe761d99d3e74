// Plain stand-in for Crystal Reports (CrystalDecisions.*), the report renderer the configurator's reports were made with;
// it is not served. It holds only what the configurator calls.
namespace CrystalDecisions.CrystalReports.Engine
{
}

namespace CrystalDecisions.Shared
{
}

namespace CrystalDecisions.Windows.Forms
{
}
