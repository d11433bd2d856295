using CommonComponents.ThesAccess;

namespace GARVANEX.ThesAccess.Controls {
}
