// Stand-in for the Boo language runtime that the scripts name; they call nothing of it.
namespace Boo.Lang { }
