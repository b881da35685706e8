// Stand-in for the namespace Boo.Lang.Runtime (Boo's runtime library, not served by any registry).
// src/enemy_bullet.cs only imports the namespace; nothing in it is called.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
	}
}
