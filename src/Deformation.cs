using UnityEngine;

/// <summary>
/// Dents ObjDeformate's mesh on hard impacts with anything not tagged Wheel. Contacts are converted
/// with this object's transform and compared to ObjDeformate's local vertices, so the distances
/// hold only while both transforms match.
/// </summary>
public class Deformation : MonoBehaviour {
    Mesh mesh;
    public GameObject ObjDeformate;

    public float MinVelosity = 5;
    public float RadiusDeformation = 0.5f;
    public float Multiply = 0.05f;

    // Use this for initialization
    void Start () {
        // Reading .mesh gives the object its own mesh instance, so the dents do not spread to
        // other objects that use the same asset.
        mesh = ObjDeformate.GetComponent<MeshFilter>().mesh;
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.tag != "Wheel")
        {
            // контакт не с колесом и высокая скорость
            if (collision.relativeVelocity.magnitude > MinVelosity)
            {
                // флаг-переключатель для деформации меша:
                // если false - деформации не произошло, мешу не нужно сообщать об изменении и перерасчитывать нормали
                bool forDeformate = false;

                // получаем массив вершин меша в локальном пространстве
                Vector3[] vertices = mesh.vertices;

                // цикл проверки всех вершин меша
                for (int i = 0; i < mesh.vertexCount; i++)
                {

                    // цикл проверки всех контактов объекта
                    for (int y = 0; y < collision.contacts.Length; y++)
                    {
                        // точка контакта в локальном пространстве
                        Vector3 localContact = transform.InverseTransformPoint(collision.contacts[y].point);

                        // направление столкновения из мирового пространства в локальное
                        Vector3 localDirection = transform.InverseTransformVector(collision.relativeVelocity);

                        // здесь проверяем, находится ли i-вершина слишком близко от места контакта
						float dist = Vector3.Distance(localContact, vertices[i]);

						// Displacement grows linearly as the vertex gets closer. For example, at
						// distance 0.3 with radius 0.5, Multiply 0.05 and a relative velocity of
						// 10, the vertex moves 0.1. A vertex near several contacts is pushed once
						// per contact.
						if (dist < RadiusDeformation)
						{
						// теперь добавляем к i-вершине дельту в направлении действия силы
						// чем ближе была вершина - тем больше она спрессуется

						Vector3 tempVert = localDirection * (RadiusDeformation - dist) * Multiply;

						// накладываем деформацию на вершину
						vertices [i] += tempVert;

						// деформация все же произошла, нужно сообщить мешу
						forDeformate = true;
						}

                    }
                }


                // деформация все же произошла - нужно переназначить вершины, пересчитать нормали и границы
                if (forDeformate == true)
                {
                    // применяем новые вершины перед пересчетом
                    mesh.vertices = vertices;
                    // перерасчитываем нормали в меше (вкл. обновление информации о меше)
                    mesh.RecalculateNormals();
                    // перерасчитываем ограничивающий бокс в меше
                    mesh.RecalculateBounds();
                    // назначаем колайдеру обновленный меш
                  
                        ObjDeformate.GetComponent<MeshCollider>().sharedMesh = mesh;

                }
            }
        }
    }
}
