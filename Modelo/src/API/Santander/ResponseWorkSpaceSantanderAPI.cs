/*
 * Holds a list of workspace entries under Content. The list stays null unless it is assigned.
 */
using System.Collections.Generic;

namespace Modelo.API.Santander
{
    public class ResponseWorkSpaceSantanderAPI
    {
        public List<WorkSpaceSantanderAPI> Content { get; set; }

        public ResponseWorkSpaceSantanderAPI()
        {

        }
    }
}
