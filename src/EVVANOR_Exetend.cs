using UnityEngine;
using EVVANOR;
