using DG.Tweening;
using Norvario.SDK;
using UnityEngine;
using UnityEngine.UI;
