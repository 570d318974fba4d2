/*
 * Runs each rendered frame through the CameraFilterPack/Vision_Warp2 shader, passing a time
 * counter, the sliders and the source size. Static ChangeValue fields mirror the sliders: Start
 * and OnValidate push slider values into them, and Update pulls them back while playing, so other
 * scripts can drive the effect by writing the statics.
 */
using System;
using UnityEngine;
[ExecuteInEditMode]
[AddComponentMenu ("Camera Filter Pack/Vision/Warp2")]

public class CameraFilterPack_Vision_Warp2 : MonoBehaviour {
private float TimeX = 1.0f;
public Shader SCShader;
private Vector4 ScreenResolution;
[Range(0f, 1f)]
public float Value = 0.5f;
[Range(0f, 1f)]
public float Value2 = 0.2f;
[Range(-1.0f, 2.0f)]
public float Intensity = 1.0f;
private Material SCMaterial;
public static float ChangeValue;
public static float ChangeValue2;
public static float  ChangeValue3;
[Range(0.0f, 10.0f)]
private float Value4 = 1.0f;
public static float ChangeValue4;
#region Properties
Material material
{
get
{
// Built lazily from whatever SCShader holds at first use; a later shader change does not rebuild
// it.
if(SCMaterial == null)
{
SCMaterial = new Material(SCShader);
SCMaterial.hideFlags = HideFlags.HideAndDontSave;
}
return SCMaterial;
}
}
#endregion
void Start ()
{
ChangeValue = Value;
ChangeValue2 = Value2;
ChangeValue3 = Intensity;
ChangeValue4 = Value4;
SCShader = Shader.Find("CameraFilterPack/Vision_Warp2");
if(!SystemInfo.supportsImageEffects)
{
enabled = false;
return;
}
}
void OnRenderImage (RenderTexture sourceTexture, RenderTexture destTexture)
{
if(SCShader != null)
{
TimeX+=Time.deltaTime;
// Wraps the counter back to 0 after 100 seconds of accumulated frame time.
if (TimeX>100)  TimeX=0;
material.SetFloat("_TimeX", TimeX);
material.SetFloat("_Value", Value);
material.SetFloat("_Value2", Value2);
material.SetFloat("_Value3", Intensity);
material.SetFloat("_Value4", Value4);
material.SetVector("_ScreenResolution",new Vector4(sourceTexture.width,sourceTexture.height,0.0f,0.0f));
Graphics.Blit (sourceTexture, destTexture, material);
}
else
{
// With no shader the frame is copied through unchanged.
Graphics.Blit (sourceTexture, destTexture);
}
}
void OnValidate ()
{
ChangeValue = Value;
ChangeValue2 = Value2;
ChangeValue3 = Intensity;
ChangeValue4 = Value4;
}
void Update ()
{
if (Application.isPlaying)
{
Value = ChangeValue;
Value2 = ChangeValue2;
Intensity = ChangeValue3;
Value4 = ChangeValue4;
}
}
void OnDisable ()
{
// Frees the hidden material; the getter recreates it if the component renders again.
if(SCMaterial)
{
DestroyImmediate (SCMaterial);
}
}
}
