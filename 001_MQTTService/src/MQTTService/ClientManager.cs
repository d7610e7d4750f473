/*
 * Builds a fixed table of client IDs, user names and passwords from one prefix and a count, and
 * tracks which of those IDs are logged in. With prefix "A" and count 2, IDs "A_0" and "A_1" map to
 * users "A_User_0" and "A_User_1", and each user maps to a password built from the same prefix and
 * index. The getters return the live collections, so a caller's edits change this object's state.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MQTTService
{
    class ClientManager
    {
        private string _CheckClientId;
        private List<string> _LoginIDList = new List<string>();
        private Dictionary<string, string> _ID_UserName = new Dictionary<string, string>();
        private Dictionary<string, string> _UserName_Password = new Dictionary<string, string>();

        public ClientManager(string ClientId, int AccountNumber)
        {
            _CheckClientId = ClientId;

            // An AccountNumber of zero or less leaves both dictionaries empty; each index is
            // distinct, so Add never meets a duplicate key here.
            for (int i = 0; i < AccountNumber; i++)
            {
                _ID_UserName.Add(ClientId + "_" + i.ToString(), ClientId + "_User_" + i.ToString());
                _UserName_Password.Add(ClientId + "_User_" + i.ToString(), ClientId + "_PwdPASSWORD_PLACEHOLDER_" + i.ToString());
            }

        }

        public Dictionary<string, string> GetID_User() { return _ID_UserName; }

        public Dictionary<string, string> GetUser_Pwd() { return _UserName_Password; }

        public List<string> GetLoginList() { return _LoginIDList; }

        /// <summary>
        /// Only IDs that contain the constructor's prefix anywhere as a substring are recorded. The
        /// same ID can be appended more than once.
        /// </summary>
        public void AddToLoginList(string CliendID)
        {
            if (CliendID.Contains(_CheckClientId))
            {
                _LoginIDList.Add(CliendID);
            }
        }

        /// <summary>
        /// List.Remove drops only the first match, so an ID added twice stays listed once after one
        /// removal.
        /// </summary>
        public void RemoveFromLoginList(string CliendID)
        {
            if (CliendID.Contains(_CheckClientId))
            {
                _LoginIDList.Remove(CliendID);
            }
        }
    }
}
