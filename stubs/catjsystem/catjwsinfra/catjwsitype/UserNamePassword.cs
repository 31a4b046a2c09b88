// Stand-in for the web-service layer's login credential: com.quavanex.catjwsinfra.catjwsitype.UserNamePassword (a user name and password for a login).
namespace com.quavanex.catjwsinfra.catjwsitype
{
    public class UserNamePassword
    {
        private readonly string _userName, _password;

        public UserNamePassword(string iUserName, string iPassword)
        {
            _userName = iUserName;
            _password = iPassword;
        }

        public virtual string getUserName() { return _userName; }
        public virtual string getPassword() { return _password; }
    }
}
