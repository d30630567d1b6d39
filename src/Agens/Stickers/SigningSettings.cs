/*
 * Serializable group of code-signing options: an automatic-signing switch plus a provisioning
 * profile's UUID and name.
 */
using System;
using UnityEngine;

namespace Agens.Stickers
{
    [Serializable]
    public class SigningSettings
    {
        public bool AutomaticSigning;
        [Tooltip("The UUID of the provisioning profile")]
        public string ProvisioningProfile;
        [Tooltip("The name of the provisioning profile")]
        public string ProvisioningProfileSpecifier;
    }
}
