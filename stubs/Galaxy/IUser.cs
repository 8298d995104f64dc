// Stand-in for the GOG Galaxy SDK's user interface (Galaxy.Api.IUser), which GalaxyInstance.User() gives: the
// signed-in user, made by GalaxyInstance.Reset(); the user is always signed in.
namespace Galaxy.Api
{
    public class IUser
    {
        private readonly GalaxyID galaxyID;

        internal IUser(GalaxyID galaxyID)
        {
            this.galaxyID = galaxyID;
        }

        public bool SignedIn()
        {
            return galaxyID != null;
        }

        public GalaxyID GetGalaxyID()
        {
            return galaxyID;
        }
    }
}
