/*
 * Carries the result of a version check: one constructor sets Version, the other sets Error, and
 * the other property stays null, so handlers test Error to tell a failure from a version.
 */
using System;

namespace AmazonCheck {
    public delegate void SoftUpdateCheckedEventHandler(object sender, SoftUpdateCheckedEventArgs e);

    public class SoftUpdateCheckedEventArgs : EventArgs {
        string _version;

        Exception _error;

        public string Version {
            get { return _version; }
            private set { _version = value; }
        }

        public Exception Error {
            get { return _error; }
            private set { _error = value; }
        }

        public SoftUpdateCheckedEventArgs(string ver) {
            Version = ver;
        }

        public SoftUpdateCheckedEventArgs(Exception err) {
            Error = err;
        }
    }
}
